// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the
// objects, components and frame loop that the game's scripts use, with no rendering, no sound
// output and no physics beyond box overlaps. Engine is the engine's own part, driven by the host:
// it steps the frames and loads the scenes that the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 1f / 30f;
		public static string[] buildList;
		public static Action<string> build;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject> ();
		static double time;
		static string next;
		static List<Routine> routines = new List<Routine> ();
		static List<Object> doomed = new List<Object> ();
		static HashSet<long> touching = new HashSet<long> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
		}

		/// <summary>
		/// Removes every object not kept by DontDestroyOnLoad, has the host build the scene, and says
		/// so.
		/// </summary>
		public static void Load (string name)
		{
			foreach (GameObject obj in objects.ToArray ())
				if (obj.transform.parent == null && !obj.kept)
					Remove (obj);
			build (name);
			Console.WriteLine ("scene " + name);
		}

		/// <summary>
		/// One frame: overlaps, Start and Update, coroutines, then what was left for the frame's end.
		/// </summary>
		public static void Step ()
		{
			time += step;
			Touch ();
			List<MonoBehaviour> live = objects.SelectMany (obj => obj.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour behaviour in live)
				if (!behaviour.started && Runs (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in live)
				if (behaviour.started && Runs (behaviour))
					Call (behaviour, "Update");
			foreach (Routine routine in routines.ToArray ())
				if (routines.Contains (routine) && time >= routine.wake && !Advance (routine))
					routines.Remove (routine);
			foreach (Object obj in doomed.ToArray ())
				Remove (obj);
			doomed.Clear ();
			if (next != null) {
				string name = next;
				next = null;
				Load (name);
			}
		}

		internal static void LoadAtEndOfFrame (string name)
		{
			next = name;
		}

		internal static void Doom (Object obj)
		{
			if (obj != null)
				doomed.Add (obj);
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Advance (routine))
				routines.Add (routine);
		}

		/// <summary>
		/// A deactivated object's coroutines end, as in Unity.
		/// </summary>
		internal static void Deactivated ()
		{
			routines.RemoveAll (routine => !routine.owner.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method of that name, of any access, if the behaviour has one; an IEnumerator that
		/// it returns runs as a coroutine.
		/// </summary>
		internal static void Call (MonoBehaviour behaviour, string name, params object[] args)
		{
			MethodInfo method = Method (behaviour.GetType (), name);
			if (method != null && method.GetParameters ().Length == args.Length && method.Invoke (behaviour, args) is IEnumerator body)
				StartRoutine (behaviour, body);
		}

		static MethodInfo Method (Type type, string name)
		{
			if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
				method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (m => m.Name == name);
				methods [(type, name)] = method;
			}
			return method;
		}

		static bool Runs (MonoBehaviour behaviour)
		{
			return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		static bool Advance (Routine routine)
		{
			if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext ())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wake = wait == null ? time + step / 2 : time + wait.seconds - 0.0001;
			return true;
		}

		/// <summary>
		/// Sends OnTriggerEnter to both objects when two enabled boxes on active objects start to
		/// overlap, checking only the boxes of objects that have a script to receive it.
		/// </summary>
		static void Touch ()
		{
			// Boxes need neither a Rigidbody nor a trigger flag here, unlike Unity, where
			// OnTriggerEnter needs a Rigidbody and a trigger collider in the pair.
			List<BoxCollider> boxes = objects.Where (obj => obj.activeInHierarchy).SelectMany (obj => obj.GetComponents<BoxCollider> ()).Where (box => box.enabled).ToList ();
			HashSet<long> now = new HashSet<long> ();
			List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)> ();
			foreach (BoxCollider a in boxes.Where (box => box.gameObject.GetComponents<MonoBehaviour> ().Any (script => Method (script.GetType (), "OnTriggerEnter") != null)))
				foreach (BoxCollider b in boxes)
					if (a.gameObject != b.gameObject && Overlap (a, b)) {
						long key = (long) Math.Min (a.id, b.id) << 32 | (long) Math.Max (a.id, b.id);
						if (now.Add (key) && !touching.Contains (key))
							entered.Add ((a, b));
					}
			touching = now;
			foreach ((BoxCollider a, BoxCollider b) in entered) {
				foreach (MonoBehaviour script in a.gameObject.GetComponents<MonoBehaviour> ())
					Call (script, "OnTriggerEnter", b);
				foreach (MonoBehaviour script in b.gameObject.GetComponents<MonoBehaviour> ())
					Call (script, "OnTriggerEnter", a);
			}
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Vector3 p = a.transform.position - b.transform.position;
			// Sizes are used unscaled and z is ignored, whereas Unity scales the box by its
			// transform.
			return Math.Abs (p.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y) * 2 < a.size.y + b.size.y;
		}

		static void Remove (Object obj)
		{
			GameObject gone = obj as GameObject;
			if (gone != null) {
				foreach (GameObject child in objects.Where (o => o.transform.parent == gone.transform).ToList ())
					Remove (child);
				objects.Remove (gone);
				foreach (Component component in gone.components)
					component.destroyed = true;
			} else if (obj is Component component) {
				component.gameObject.components.Remove (component);
			}
			obj.destroyed = true;
			routines.RemoveAll (routine => routine.owner.destroyed);
		}
	}

	/// <summary>
	/// Unlike Unity, Object has no == overload, so a destroyed object still compares as not null.
	/// </summary>
	public class Object
	{
		static int count;
		internal int id = ++count;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Done at the end of the frame, as in Unity.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.Doom (obj);
		}

		/// <summary>
		/// The cast means only a GameObject can be kept here, while Unity also takes a component
		/// and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject) target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string can be set or searched as a tag here, whereas Unity throws for a tag that is
		/// not defined.
		/// </summary>
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			if (!value)
				Engine.Deactivated ();
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : class
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T) AddComponent (typeof (T));
		}

		/// <summary>
		/// Adds first the components that the type's RequireComponent asks for and the object lacks.
		/// </summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (required.type.IsInstanceOfType))
					AddComponent (required.type);
			// Only the constructor runs on add. Unity calls Awake and OnEnable at that point, but
			// this stub never calls either.
			Component component = (Component) Activator.CreateInstance (type, true);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Calls the method on every script of the object, if the object is active.
		/// </summary>
		public void SendMessage (string methodName)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
					Engine.Call (script, methodName);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (obj => obj.name == name && obj.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (obj => obj.tag == tag && obj.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

	}

	/// <summary>
	/// Position and parent; a child moves with its parent. Only the z angle of the rotation is used.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;
		Transform parentTransform;

		public Vector3 position {
			// Only the parent's position is added here, while Unity also applies the parent's
			// rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				parentTransform = value;
				position = keep;
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Color color = Color.white;
		public int sortingOrder;
		public bool flipX, flipY;
		public Sprite sprite;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		/// <summary>
		/// Plays nothing and leaves isPlaying unchanged, unlike Unity, which plays the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// Screen points are world units here, so ScreenToWorldPoint gives the point back.
	/// </summary>
	public class Camera : Behaviour
	{
		public float aspect;

		/// <summary>
		/// Any active, enabled camera counts here, while Unity's main is the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where (obj => obj.activeInHierarchy).Select (obj => obj.GetComponent<Camera> ()).FirstOrDefault (camera => camera != null && camera.enabled); } }

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	/// <summary>
	/// The host sets the pointer and the key that is down for the frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static KeyCode keyDown;

		public static bool GetKey (KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}

		/// <summary>
		/// Returns true on every frame the key is set, unlike Unity, where it is true only on the
		/// frame the key goes down.
		/// </summary>
		public static bool GetKeyDown (KeyCode key)
		{
			return GetKey (key);
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Time
	{
		/// <summary>
		/// Always the fixed step here, while Unity's value follows each frame's real time.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The host ends the program when it sees quit set.
		/// </summary>
		public static void Quit ()
		{
			Console.WriteLine ("quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}

		public static void LoadLevel (int index)
		{
			Engine.LoadAtEndOfFrame (Engine.buildList [index]);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.LoadAtEndOfFrame (sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0, 1); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
