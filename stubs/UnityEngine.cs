// Stand-in for the Unity engine, a whole host program that is not rebuilt here: only the types and
// members that src/ calls, plus Engine, the engine's own part that the host in example/ drives.
// Rotations are .NET's quaternions, which turn as Unity's do.
global using Quaternion = System.Numerics.Quaternion;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0f, 0f, 1f);
		public float magnitude => (float)Math.Sqrt (Dot (this, this));
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Color { public static Color red, blue; }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (o => o.name == name);
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Transform : Component {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Identity;
		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Turn (parent.rotation, localPosition);
			set => localPosition = parent == null ? value : Turn (Quaternion.Inverse (parent.rotation), value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 forward => Turn (rotation, Vector3.forward);
		public Transform GetChild (int index) => children[index];
		public void Translate (Vector3 translation) { position = position + Turn (rotation, translation); }
		// Degrees, in the object's own axes.
		public void Rotate (float x, float y, float z) {
			localRotation = localRotation * Quaternion.CreateFromYawPitchRoll (y * Radians, x * Radians, z * Radians);
		}
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			rotation = Quaternion.CreateFromYawPitchRoll ((float)Math.Atan2 (d.x, d.z), (float)-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)), 0f);
		}
		const float Radians = (float)Math.PI / 180f;
		internal static Vector3 Turn (Quaternion q, Vector3 v) {
			var turned = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), q);
			return new Vector3 (turned.X, turned.Y, turned.Z);
		}
	}

	/// <summary>A sphere round its object's position.</summary>
	public class Collider : Component { public float radius = 0.5f; }

	public class MonoBehaviour : Behaviour {
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;
		public static void print (object message) { Console.WriteLine (message); }
		public void StartCoroutine (IEnumerator routine) { Engine.Run (this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Members).Invoke (this, null)); }
		internal void Send (string message, params object[] args) { GetType ().GetMethod (message, Members)?.Invoke (this, args); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// A disabled Camera component still counts here, unlike Unity, which returns only an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Active ().Where (o => o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
		// No projection: the screen point moves the ray's origin across the camera's view.
		public Ray ScreenPointToRay (Vector3 point) => new Ray (transform.position + Transform.Turn (transform.rotation, new Vector3 (point.x, point.y, 0f)), transform.forward);
	}

	public class Canvas : Behaviour { }
	public class TextMesh : Component { public string text; }
	public class AudioClip { public string name; }

	public class Animation : Behaviour {
		public string played;
		/// <summary>
		/// Only the name is kept: nothing plays or blends, and CrossFade acts just like Play.
		/// </summary>
		public void Play (string animation) { played = animation; }
		public void CrossFade (string animation) { played = animation; }
	}

	public class AudioSource : Behaviour {
		public AudioClip played;
		public void PlayOneShot (AudioClip clip, float volumeScale) { played = clip; }
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) => Raycast (ray.origin, ray.direction, out hit, maxDistance);
		// The nearest collider that the ray enters within maxDistance; one that it starts inside is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit ();
			Vector3 d = direction * (1f / direction.magnitude);
			foreach (Collider c in Engine.Colliders ()) {
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot (m, d), outside = Vector3.Dot (m, m) - c.radius * c.radius;
				if (outside <= 0f || b * b < outside)
					continue;
				float distance = -b - (float)Math.Sqrt (b * b - outside);
				if (distance >= 0f && distance <= maxDistance) {
					maxDistance = distance;
					hit.collider = c;
					hit.point = origin + d * distance;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, unlike Unity, where deltaTime is the measured
		/// length of the last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static float time, timeScale = 1f;
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down;
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		/// <summary>The host's tap: the button is down at that point for the next frame.</summary>
		public static void Tap (float x, float y) {
			mousePosition = new Vector3 (x, y, 0f);
			down = true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		/// <summary>
		/// Values stay in memory for this process only, unlike Unity, which keeps them between
		/// runs; a key never set reads 0 in both.
		/// </summary>
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName;
		internal static string asked;
		/// <summary>
		/// This only records the name, unlike Unity, which loads the scene; Engine.Step drops the
		/// old scene at the end of its frame, and its caller builds the new one.
		/// </summary>
		public static void LoadLevel (string name) { asked = name; }
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 direction, Color color) { }
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}

	/// <summary>The engine's own part: the loaded scene's objects, the frame step and level loads.</summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static int frames;

		/// <summary>Drops the scene's objects and coroutines; the host then builds the scene.</summary>
		public static void Load (string level) {
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevelName = level;
		}

		/// <summary>One frame; returns the level that was loaded at its end, or null.</summary>
		public static string Step () {
			// Awake and Start run one after the other in the first Step after a script is added,
			// unlike Unity, which calls Awake as soon as a script is added to an active object.
			foreach (MonoBehaviour script in Scripts (false)) {
				script.started = true;
				script.Send ("Awake");
				script.Send ("Start");
			}
			foreach (MonoBehaviour script in Scripts (true))
				script.Send ("FixedUpdate");
			var now = new HashSet<(Collider, Collider)> ();
			Collider[] colliders = Colliders ().ToArray ();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Any two overlapping spheres raise OnTriggerEnter on both objects, with no
					// trigger flag or Rigidbody needed, unlike Unity.
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						Trigger (a, b);
						Trigger (b, a);
					}
				}
			touching = now;
			foreach (MonoBehaviour script in Scripts (true))
				script.Send ("Update");
			// A coroutine whose object is inactive waits and resumes once the object is active
			// again, unlike Unity, which stops a deactivated object's coroutines.
			foreach (Routine routine in routines.ToArray ())
				if (routine.until <= Time.time + 0.001f && routine.owner.gameObject.activeInHierarchy)
					Resume (routine);
			Input.down = false;
			Time.time = ++frames * Time.deltaTime;
			string level = Application.asked;
			Application.asked = null;
			if (level != null)
				Load (level);
			return level;
		}

		static void Trigger (Collider self, Collider other) {
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				script.Send ("OnTriggerEnter", other);
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body) {
			var routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Resume (routine);
		}

		static void Resume (Routine routine) {
			if (routine.body.MoveNext ())
				routine.until = Time.time + ((WaitForSeconds)routine.body.Current).seconds;
			else
				routines.Remove (routine);
		}

		internal static IEnumerable<GameObject> Active () => objects.ToArray ().Where (o => o.activeInHierarchy);
		internal static IEnumerable<Collider> Colliders () => Active ().SelectMany (o => o.components).OfType<Collider> ();
		static IEnumerable<MonoBehaviour> Scripts (bool started) =>
			Active ().SelectMany (o => o.components.ToArray ()).OfType<MonoBehaviour> ().Where (s => s.enabled && s.started == started);
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}
