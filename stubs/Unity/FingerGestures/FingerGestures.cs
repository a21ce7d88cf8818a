// Stand-in for FingerGestures: the gesture and finger-event types the client's message handlers take; no touch input here, so none is recognised.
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
