// Stand-in for the Unity engine (UnityEngine), which can't be had here: the plain part of its API that the
// game's scripts call, doing that work for real (lifecycle calls by name, coroutines, SendMessage, parents,
// SetActive, destroyed-equals-null, an orthographic camera, a 2D point test, scene loading, PlayerPrefs).
// Host is the engine's side that a start or a test drives: scenes, frames, touches and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		static bool Alive(Object o) { return !(o is null) && !o.destroyed; }
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object b && this == b; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) return t;
			return null;
		}

		public static void Destroy(Object o) { Host.toDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public bool activeSelf { get; private set; } = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Host.Wake(m);
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Host.Activate(this, !was);
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
					found |= Host.Call(m, method, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
	}

	/// <summary>
	/// Unlike Unity, where setting enabled calls OnEnable or OnDisable, this is a plain field:
	/// clearing it only drops the behaviour from Host's frame and broadcast calls, and setting it
	/// again sends no OnEnable.
	/// </summary>
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enableCalled, started;
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return local; } set { local = value; } }

		/// <summary>A parent moves its children: position is the parent's plus the local offset.</summary>
		public Vector3 position
		{
			// Unlike Unity, neither the parent's scale nor any rotation affects a child: the local
			// offset is added to the parent's position as it is.
			get { return _parent is null ? local : _parent.position + local; }
			set { local = _parent is null ? value : value - _parent.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
			}
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return new T[0];
			return gameObject.components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main
		{
			// Unlike Unity, which takes the first enabled camera tagged MainCamera, this checks
			// only that the object is active in the hierarchy, not the Camera's enabled flag.
			get { return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		/// <summary>Orthographic: the view spans the camera's position +- orthographicSize in height.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}
	}

	public class Collider : Component { public bool enabled = true; }

	public class Renderer : Component { public bool enabled = true; }

	public class BoxCollider2D : Collider
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		internal Rect WorldRect()
		{
			Vector3 s = transform.localScale, p = transform.position;
			float w = size.x * s.x, h = size.y * s.y;
			return new Rect(p.x + center.x * s.x - w / 2, p.y + center.y * s.y - h / 2, w, h);
		}
	}

	public struct RaycastHit2D
	{
		public Collider collider;
		public Vector2 point;
		public Transform transform { get { return collider is null ? null : collider.transform; } }
	}

	public struct LayerMask { public int value; }

	public static class Physics2D
	{
		/// <summary>A point test, as the callers pass a zero direction: the enabled BoxCollider2D under origin on a
		/// layer in the mask; of several, the one nearest the camera (lowest z).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Unlike Unity's cast along direction up to distance, both of those arguments are
			// ignored, and only BoxCollider2D components are tested, without rotation.
			RaycastHit2D hit = new RaycastHit2D();
			float z = float.MaxValue;
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (BoxCollider2D bc in go.components.OfType<BoxCollider2D>())
						if (bc.enabled && bc.WorldRect().Contains(origin) && go.transform.position.z < z)
						{
							z = go.transform.position.z;
							hit = new RaycastHit2D { collider = bc, point = origin };
						}
			return hit;
		}
	}

	public class Light : Behaviour { public float range = 10; }

	public class Texture2D : Object { }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 and assignable here, whereas Unity reports the real screen or window
		/// size and lets neither be set.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Host.touches; } }
		public static int touchCount { get { return Host.touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		/// <summary>
		/// Only logs and sets the flag that Host reads; unlike Unity, nothing stops, and
		/// OnApplicationQuit goes out at the end of the current frame.
		/// </summary>
		public static void Quit() { Debug.Log("Application: quit"); Host.quitCalled = true; }
		/// <summary>
		/// Only logs, whereas Unity hands the URL to the device's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application: open " + url); }
	}

	/// <summary>Ints kept in one file, which Save writes; Host.Reset can point it at another folder.</summary>
	public static class PlayerPrefs
	{
		internal static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "TapGame");
		internal static Dictionary<string, int> values;
		static string file { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		/// <summary>
		/// Unlike Unity, which also writes preferences on quit, nothing here saves them unless Save
		/// is called; each key is written as a tab-separated line.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log.Add(message.ToString()); Console.WriteLine(message); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum TextAnchor { LowerCenter }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>The engine's side: scenes, frames, touches and keys, application pause and quit.</summary>
	public static class Host
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; public bool stopped; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode[] keys = new KeyCode[0];
		internal static string pendingLevel;
		internal static bool quitCalled;
		static bool building, quitSent;
		static int frame;
		static float time;

		/// <summary>Every line that Debug.Log was given.</summary>
		public static readonly List<string> log = new List<string>();

		/// <summary>True once the game called Application.Quit.</summary>
		public static bool QuitCalled { get { return quitCalled; } }

		/// <summary>The objects of the loaded scenes.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>Forgets every object, scene and state, and reads PlayerPrefs anew, from prefsFolder unless it is null.</summary>
		public static void Reset(string prefsFolder)
		{
			objects.ForEach(g => { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); });
			objects.Clear(); toDestroy.Clear(); routines.Clear(); scenes.Clear(); log.Clear();
			SetInput(new Touch[0]);
			pendingLevel = null;
			quitCalled = quitSent = false;
			frame = 0; time = 0; Time.timeScale = 1;
			Application.loadedLevelName = "";
			PlayerPrefs.folder = prefsFolder ?? PlayerPrefs.folder;
			PlayerPrefs.values = null;
			GooglePlayConnection.Reset();
			GooglePlayManager.Reset();
			AndroidRateUsPopUp.open = null;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys all but DontDestroyOnLoad objects and builds the scene; its objects wake once it is built,
		/// as Unity wakes a scene after it has read every field.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.keep && go.transform.parent is null) DestroyNow(go);
			Debug.Log("Application: load level " + name);
			Application.loadedLevelName = name;
			int first = objects.Count;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToArray())
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) Wake(m);
		}

		/// <summary>The touches and keys of the next frame.</summary>
		public static void SetInput(Touch[] frameTouches, params KeyCode[] frameKeys)
		{
			touches = frameTouches;
			keys = frameKeys;
		}

		public static void Frame(float deltaTime)
		{
			frame++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Behaviours())
				if (!m.started) { m.started = true; Call(m, "Start"); }
			// Unlike Unity, which runs FixedUpdate zero or more times per frame on a fixed step,
			// each started behaviour gets it exactly once per frame, with the frame's deltaTime.
			foreach (MonoBehaviour m in Behaviours()) if (m.started) Call(m, "FixedUpdate");
			foreach (MonoBehaviour m in Behaviours()) if (m.started) Call(m, "Update");
			// LateUpdate is never called here, unlike Unity, which calls it after every Update;
			// coroutines resume at this point, after all Update calls.
			foreach (Routine r in routines.ToArray())
				if (!r.stopped && r.frame < frame && time >= r.until - 1e-4f) Step(r);
			SetInput(new Touch[0]);
			foreach (Object o in toDestroy.ToArray())
			{
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c && !c.destroyed)
				{
					if (c is MonoBehaviour m) Disable(m);
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			toDestroy.Clear();
			if (quitCalled && !quitSent)
			{
				quitSent = true;
				Broadcast("OnApplicationQuit", null);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour m in Behaviours()) Call(m, method, value);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(m => m.enabled && m.awoken && !m.destroyed);
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (building || !m.gameObject.activeInHierarchy) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.enableCalled) { m.enableCalled = true; Call(m, "OnEnable"); }
		}

		static void Disable(MonoBehaviour m)
		{
			StopCoroutines(m);
			if (m.enableCalled) { m.enableCalled = false; Call(m, "OnDisable"); }
		}

		internal static void Activate(GameObject go, bool on)
		{
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
				if (on) Wake(m); else Disable(m);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			if (go.activeInHierarchy) foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>()) Disable(m);
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
		}

		/// <summary>Calls the most derived method of that name, of any visibility, with value when it takes one.</summary>
		internal static bool Call(MonoBehaviour target, string method, object value = null)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (mi == null) continue;
				try { mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { value } : null); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return true;
			}
			return false;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(x => x.owner == owner)) r.stopped = true;
			routines.RemoveAll(x => x.stopped);
		}

		/// <summary>Runs a coroutine to its next yield: null and WaitForEndOfFrame resume next frame,
		/// WaitForSeconds once that much scaled time has passed.</summary>
		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				r.stopped = true;
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			// Unlike Unity, which resumes after WaitForEndOfFrame at the end of the same frame,
			// this waits for the next frame, as it does for null.
			r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}
	}
}
