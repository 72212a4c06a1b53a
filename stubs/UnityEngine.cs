// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Audio) and the host's
// frame loop (Engine). Not the engine: plain objects that keep their state, run the scripts' lifecycle as Unity
// orders it and print what a player would see or hear of (URLs, quit, scene loads, logs, Android calls).
// Nothing is drawn or played; GetComponent(s)InChildren count inactive children too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static List<string> labels = new List<string>();
		internal static int sceneIndex, pendingScene = -1;
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static void Frame()
		{
			if (pendingScene >= 0)
			{
				objects.Clear();
				routines.Clear();
				sceneIndex = pendingScene;
				pendingScene = -1;
				scenes[sceneIndex]();
			}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && b.Live) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.Live) Call(b, "Update", null);
			foreach (var r in routines.ToArray())
				if (r.Key.Live && !Waiting(r.Value.Current) && !r.Value.MoveNext()) routines.Remove(r);
			labels.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.Live) Call(b, "OnGUI", null);
			keysUp.Clear();
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.time += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		static bool Waiting(object wait)
		{
			return wait is WaitUntil ? !((WaitUntil)wait).predicate() : wait is WaitForSeconds && Time.time < ((WaitForSeconds)wait).until;
		}

		// Runs a message method of any access, as Unity does; false when the object has none.
		internal static bool Call(object target, string method, object arg)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			return true;
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes. Unlike Unity, no OnEnable or OnDisable is called, and Awake does
		/// not run at once on a first activation: a newly shown script gets Awake and Start at the
		/// next Frame.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
		public override string ToString() { return name; }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public T GetComponentInParent<T>() where T : Component
		{
			return GetComponent<T>() ?? (transform.parent == null ? null : transform.parent.GetComponentInParent<T>());
		}

		public override string ToString() { return gameObject.name; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing this calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only the parent links change, and localPosition and localEulerAngles stay as
				// they were. Unity, by default, keeps the world position and so rewrites the local
				// values.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class WaitUntil
	{
		internal Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame advances by a fixed 1/60 s, unlike Unity, where the step is measured.
		/// </summary>
		public static float timeScale = 1f, unscaledDeltaTime = 1f / 60f, unscaledTime, time;
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1920×1080 screen, unlike Unity, which reports the device's size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	/// <summary>
	/// Only W exists, unlike Unity's full key list.
	/// </summary>
	public enum KeyCode { W }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static bool isEditor;
		public static string identifier = "com.example.game";
		public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
		/// <summary>
		/// Only printed, unlike Unity, which opens the address.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		/// <summary>
		/// Only printed, unlike Unity, which ends the application.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public class HideInInspector : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static Vector2 ClampMagnitude(Vector2 v, float max) { return Vector3.ClampMagnitude(v, max); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 ClampMagnitude(Vector3 v, float max) { return v.magnitude > max ? v * (max / v.magnitude) : v; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Color32
	{
		byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped, unlike Unity's Rect, which keeps them.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// Only the text is recorded; position and style are ignored, unlike Unity, which draws the
		/// label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.labels.Add(text); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class Material
	{
		public string name;
		public override string ToString() { return name; }
	}

	public class Texture { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class Collider : Component { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Simulate(float t, bool withChildren, bool restart) { isPlaying = true; }
	}

	// No device: each call is printed with its class and arguments; a result names what was asked for.
	public class AndroidJavaObject
	{
		string className;
		AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Log("new", args);
		}

		void Log(string member, object[] args) { Console.WriteLine("Android: " + className + "." + member + "(" + string.Join(", ", args) + ")"); }
		public void Call(string methodName, params object[] args) { Log(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
		public T GetStatic<T>(string fieldName) { Log(fieldName, new object[0]); return Result<T>(fieldName); }

		T Result<T>(string member)
		{
			string what = className + "." + member;
			return (T)(typeof(T) == typeof(string) ? what : (object)new AndroidJavaObject { className = what });
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		// The scene is swapped at the start of the next frame, after this one has ended.
		public static void LoadScene(int sceneBuildIndex)
		{
			Console.WriteLine("LoadScene " + sceneBuildIndex);
			Engine.pendingScene = sceneBuildIndex;
		}

		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		/// <summary>
		/// Any name is accepted, and GetFloat finds any name once it has been set; in Unity both
		/// return false for a parameter the mixer does not expose.
		/// </summary>
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}
