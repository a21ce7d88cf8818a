// Stand-in for FingerGestures: the gesture and finger-event types the client's message handlers take. The touch screen
// is the host's: a finger put down and lifted at a screen position sends the finger events; no gesture is recognised.
using System.Linq;
using UnityEngine;

public enum GestureRecognitionState { Ready, Started, Changed, Ended, Failed }

public abstract class Gesture
{
	public GestureRecognitionState State { get; set; }
}
public class PinchGesture : Gesture { }
public class DragGesture : Gesture { }

public class FingerGestures
{
	// A finger touches the screen at a point (in pixels) and is lifted there: the pointer moves to it and the finger
	// events go to the active objects, as the detectors of the scene send them to the objects they sit on.
	public static void Press(Vector2 position) => Send("OnFingerDown", new FingerDownEvent { Finger = new Finger { Position = position } }, position);
	public static void Release(Vector2 position) => Send("OnFingerUp", new FingerUpEvent { Finger = new Finger { Position = position } }, position);

	static void Send(string message, FingerEvent e, Vector2 position)
	{
		Input.s_MousePosition = position;
		foreach (GameObject go in GameObject.LiveObjects().Where(g => g.activeInHierarchy))
			go.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}

	public class Finger
	{
		public Vector2 Position { get; set; }
		public Vector2 DeltaPosition { get; set; }
	}
}

public abstract class FingerEvent
{
	public FingerGestures.Finger Finger { get; set; }
}
public class FingerDownEvent : FingerEvent { }
public class FingerMotionEvent : FingerEvent { }
public class FingerUpEvent : FingerEvent { }

// Pinch-to-zoom camera component; with no touch input it never zooms.
public class TBPinchZoom : MonoBehaviour { }
