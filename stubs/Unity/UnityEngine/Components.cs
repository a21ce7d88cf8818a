// Stand-in for Unity's built-in components (Camera, colliders, Animator, AudioSource, renderers, Rigidbody): values only, no rendering, physics or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// The enabled, active camera tagged "MainCamera".
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 1;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
		public void ResetProjectionMatrix() => projectionMatrix = Matrix4x4.identity;

		// Orthographic mapping: the screen's height spans 2 * orthographicSize world units around the camera.
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;
		/// <summary>
		/// Always maps orthographically around the camera's position, ignoring its rotation, rect,
		/// orthographic flag and projection matrix, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		/// <summary>
		/// The box is centred and scaled but not rotated, unlike Unity, whose bounds enclose the
		/// rotated box.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}

	public class Rigidbody : Component
	{
		internal bool m_Sleeping = true;
		public void WakeUp() => m_Sleeping = false;
	}

	// Keeps the parameters it is given; no states run.
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void SetInteger(string name, int value) => m_Ints[name] = value;
		public void SetTrigger(string name) => m_Triggers.Add(name);
	}

	// Plays nothing; remembers what it was asked to play.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where a non-looping clip stops playing at
		/// its end.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Material material { get; set; } = new Material();
	}

	public sealed class ParticleSystem : Component { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get => material; set => material = value; }
		public int sortingOrder { get; set; }
	}
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
