// Stand-in for the Unity engine (UnityEngine): not the engine, a plain host that runs the
// project's MonoBehaviours. It keeps Unity's object, lifecycle, coroutine, time, scene-loading,
// PlayerPrefs, Resources and WWW rules that the project's code relies on; it draws nothing and has
// no physics. Host (at the bottom) is the part the engine itself plays: scenes and assets are
// registered by the start program, which steps frames and delivers input and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = string.Empty;
		internal bool destroyed;
		internal bool isAsset;

		public string name {
			get { Component c = this as Component; return (object)c != null && (object)c._gameObject != null ? c._gameObject._name : _name; }
			set { Component c = this as Component; if ((object)c != null && (object)c._gameObject != null) c._gameObject._name = value; else _name = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// An asset or an already destroyed object is skipped silently here, while Unity refuses to
		/// destroy an asset and logs an error.
		/// </summary>
		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?._gameObject;
			if ((object)go != null) go.transform.root.gameObject.dontDestroy = true;
		}
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool dontDestroy;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			_name = name;
			transform = new Transform();
			transform._gameObject = this;
			components.Add(transform);
			Host.Register(this);
		}

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get { return _activeSelf && !destroyed && ((object)transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (was != now) { if (now) Host.Activate(this); else Host.Deactivate(this); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) {
			Type t = Host.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			c.isAsset = isAsset;
			components.Add(c);
			if (activeInHierarchy) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)(object)c);
			foreach (Transform child in go.transform._children) Collect(child.gameObject, includeInactive, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { Host.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.SendMessage(this, methodName, value, true); }
		/// <summary>
		/// options is ignored: a missing receiver is logged even with DontRequireReceiver, where
		/// Unity stays silent.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name) { return Host.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Camera camera { get { return _gameObject.camera; } }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken, onEnabled, started;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if ((object)_gameObject != null && awoken && _gameObject.activeInHierarchy) {
					if (value) Host.Enable(this); else Host.Disable(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
			return Host.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) {
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			ScriptableObject so = ctor != null ? (ScriptableObject)ctor.Invoke(null) : (ScriptableObject)RuntimeHelpers.GetUninitializedObject(type);
			so.isAsset = true;
			return so;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			// Setting parent here keeps the local values, so the world position changes; Unity's
			// parent setter keeps the world position instead.
			set {
				if ((object)_parent != null) _parent._children.Remove(this);
				_parent = value;
				if ((object)value != null) value._children.Add(this);
			}
		}
		public Transform root { get { return (object)_parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		/// <summary>
		/// Only direct children are matched, by exact name; a path such as "A/B" finds nothing
		/// here, while Unity's Transform.Find follows it.
		/// </summary>
		public Transform Find(string name) {
			foreach (Transform t in _children) if (t.name == name) return t;
			return null;
		}
		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position {
			get { return (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)_parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int lastFrame = -1;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float _progress;
		internal bool _isDone;
		internal string scene;
		internal bool additive;
		public bool isDone { get { return _isDone; } }
		public float progress { get { return _progress; } }
	}

	// ---- values ----
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion Euler(float x, float y, float z) {
			double rx = x * Math.PI / 360, ry = y * Math.PI / 360, rz = z * Math.PI / 360;
			double cx = Math.Cos(rx), sx = Math.Sin(rx), cy = Math.Cos(ry), sy = Math.Sin(ry), cz = Math.Cos(rz), sz = Math.Sin(rz);
			// Unity applies z, then x, then y.
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		// Unity rounds halves to even, as Math.Round does by default.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// max itself is never returned here, since NextDouble stays below 1; Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Log("Warning: " + message); }
		public static void LogError(object message) { Host.Log("Error: " + message); }
		public static void LogException(Exception e) { Host.Log("Exception: " + e); }
	}

	public static class Time
	{
		internal static float _deltaTime, _time, _unscaledDeltaTime;
		public static float timeScale = 1;
		public static float deltaTime { get { return _deltaTime; } }
		public static float time { get { return _time; } }
		public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
	}

	public enum KeyCode { None, Escape, Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability {
			// Any reachable network is reported as WiFi here, even when
			// Application.internetReachability says carrier data.
			get { return Application.internetReachability == NetworkReachability.NotReachable ? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaWiFiNetwork; }
		}
	}

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static string _loadedLevelName = string.Empty;
		public static string loadedLevelName { get { return _loadedLevelName; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name, false, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(name, true, true); }
		/// <summary>
		/// Quit only sets a flag that stops Host.Run; the process keeps running.
		/// </summary>
		public static void Quit() { Host.Log("Application.Quit"); Host.QuitRequested = true; }
		/// <summary>
		/// OpenURL only logs the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Host.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { Host.Log("CaptureScreenshot: " + filename + " (no renderer)"); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public static class Screen
	{
		/// <summary>
		/// Screen size and orientation are fixed fields here, where Unity reports the device's
		/// values.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// These values are fixed or come from the host machine, with zero graphics memory, where
		/// Unity reports the device's own values.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "stand-in-" + Environment.MachineName; } }
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string graphicsDeviceName { get { return "No renderer"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	public static class RenderSettings { public static Color ambientLight; }

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { Host.Log("Gizmos.DrawIcon " + name + " at " + center); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class PropertyAttribute : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// ---- plain device stand-ins ----
	public class Material
	{
		public Color color;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		/// <summary>
		/// Colors set here are kept apart from the color field, so SetColor("_Color", c) leaves
		/// color unchanged; in Unity both name the same main color.
		/// </summary>
		public void SetColor(string property, Color color) { colors[property] = color; }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;
		/// <summary>
		/// A disabled camera tagged MainCamera is still returned here; Unity's Camera.main takes
		/// only an enabled one.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		// No renderer: a point maps to the screen by its x and y, as an orthographic camera at
		// the origin with one unit a pixel would.
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
	}
	public class GUITexture : Behaviour { public Color color; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since nothing actually plays; in Unity it turns false
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; Host.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name) + (mute ? " (muted)" : "")); }
		public void PlayOneShot(AudioClip clip) { Host.Log("AudioSource plays once " + (clip == null ? "nothing" : clip.name)); }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public float mipMapBias;
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; isAsset = true; }
		/// <summary>
		/// Compress does nothing here.
		/// </summary>
		public void Compress(bool highQuality) { }
		/// <summary>
		/// Only the width and height are read, from a PNG header; other data keeps the old size,
		/// and any bytes that are not null count as success, where Unity returns false for data it
		/// cannot decode.
		/// </summary>
		public bool LoadImage(byte[] bytes) {
			data = bytes;
			if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G') {
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
			return bytes != null;
		}
		/// <summary>
		/// Gives a blank image of the texture's size (at least 1 by 1) with all-zero RGBA pixels,
		/// not the loaded or set pixels as Unity would.
		/// </summary>
		public byte[] EncodeToPNG() { return Host.BlankPng(width, height); }
		// No JPEG encoder here: the blank placeholder image is written in PNG form.
		public byte[] EncodeToJPG() { return Host.BlankPng(width, height); }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			// pivot is ignored and not stored on the sprite.
			return new Sprite { texture = texture, rect = rect, _name = texture.name, isAsset = true };
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Host.PersistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							string[] p = line.Split('\t');
							if (p.Length != 3) continue;
							string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
							if (p[0] == "i") values[key] = int.Parse(v);
							else if (p[0] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
							else values[key] = v;
						}
					}
				}
				return values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>
		/// Values stay in memory until Save is called; nothing writes them on Quit, while Unity
		/// saves PlayerPrefs when the application quits.
		/// </summary>
		public static void Save() {
			Directory.CreateDirectory(Host.PersistentDataPath);
			File.WriteAllLines(FilePath, Values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
		internal static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(kv => kv.Key, StringComparer.Ordinal); }
		internal static void Forget() { values = null; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) {
			Object asset;
			return Host.assets.TryGetValue(path.TrimEnd('/'), out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}
		public static Object[] LoadAll(string path, Type type) {
			string folder = path.TrimEnd('/') + "/";
			return Host.assets.Where(kv => kv.Key.StartsWith(folder, StringComparison.Ordinal) && type.IsInstanceOfType(kv.Value))
				.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Value).ToArray();
		}
		/// <summary>
		/// Reports done at once and frees nothing.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _isDone = true, _progress = 1 }; }
	}

	public class WWW
	{
		/// <summary>
		/// Every request times out after three seconds; Unity's WWW sets no such limit.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

		// Blocking GET: the request is over when the constructor returns.
		public WWW(string url) {
			this.url = url;
			string target = Host.Redirect(url);
			try {
				using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, target))) {
					byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (response.IsSuccessStatusCode) bytes = body; else error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			Host.Log("WWW GET " + url + (target != url ? " -> " + target : "") + (error != null ? " failed: " + error : ""));
		}
		public Texture2D texture { get { Texture2D t = new Texture2D(0, 0); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	/// <summary>
	/// The engine's own part: registers scenes and assets, keeps the scene's objects, sends the
	/// lifecycle messages, steps frames and coroutines, and loads scenes.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int suppress;
		static bool makingAssets;
		internal static int frame;

		public static readonly List<string> LogLines = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool Echo = true;
		public static bool QuitRequested;
		public static string PersistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "truck-parking");
		/// <summary>scheme://host:port that every WWW request is sent to instead of the one in its URL.</summary>
		public static string WWWRedirect = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");

		internal static void Log(string line) {
			LogLines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		internal static string Redirect(string url) {
			if (string.IsNullOrEmpty(WWWRedirect)) return url;
			Uri u;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
			return WWWRedirect.TrimEnd('/') + u.PathAndQuery;
		}

		// ---- registration ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterAsset(string path, Object asset) { asset.isAsset = true; assets[path] = asset; if (asset._name == string.Empty) asset._name = path.Substring(path.LastIndexOf('/') + 1); }
		/// <summary>Objects made inside build are prefabs: kept out of the scene and sent no message.</summary>
		public static GameObject MakePrefab(string path, Func<GameObject> build) {
			bool was = makingAssets;
			makingAssets = true;
			try { GameObject go = build(); RegisterAsset(path, go); return go; } finally { makingAssets = was; }
		}
		internal static void Register(GameObject go) {
			if (makingAssets) go.isAsset = true; else objects.Add(go);
		}

		/// <summary>Clears every scene object, coroutine and pending call, as at a fresh start.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) MarkDestroyed(go);
			objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); loads.Clear(); later.Clear();
			Exceptions.Clear(); LogLines.Clear();
			Input.keysUp.Clear(); Input.acceleration = Vector3.zero;
			Time.timeScale = 1; Time._time = 0; frame = 0; QuitRequested = false;
			Application._loadedLevelName = string.Empty;
			PlayerPrefs.Forget();
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); } catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.Trim('/').Split('/');
				bool fromRoot = name.StartsWith("/");
				foreach (GameObject root in SceneObjects().Where(o => (!fromRoot || (object)o.transform._parent == null) && o.activeInHierarchy && o.name == parts[0])) {
					Transform t = root.transform;
					for (int i = 1; i < parts.Length && (object)t != null; i++) t = t.Find(parts[i]);
					if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return SceneObjects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls the method and, as Unity does, logs an exception and goes on.</summary>
		internal static object Invoke(object target, MethodInfo m, object arg, bool hasArg) {
			try {
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1) {
					object value = hasArg ? arg : null;
					if (value == null && ps[0].ParameterType.IsValueType) value = Activator.CreateInstance(ps[0].ParameterType);
					args = new object[] { value };
				}
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Exceptions.Add(e.InnerException);
				Log("Exception in " + target.GetType().Name + "." + m.Name + ": " + e.InnerException);
				return null;
			}
		}

		internal static object Message(Component c, string name) {
			MethodInfo m = FindMethod(c.GetType(), name);
			return m == null ? null : Invoke(c, m, null, false);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasArg) {
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToList()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name);
				if (m == null) continue;
				received = true;
				Invoke(c, m, value, hasArg);
			}
			if (!received && name != "OnLevelWasLoaded") Log("SendMessage " + name + " has no receiver on " + go.name);
		}

		/// <summary>Awake once, then OnEnable, for a component whose object is active.</summary>
		internal static void Wake(Component c) {
			Behaviour b = c as Behaviour;
			if ((object)b == null || suppress > 0 || c.isAsset || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (b._enabled && !b.onEnabled && b.gameObject.activeInHierarchy) Enable(b);
		}
		internal static void Enable(Behaviour b) { b.onEnabled = true; Message(b, "OnEnable"); }
		internal static void Disable(Behaviour b) { b.onEnabled = false; Message(b, "OnDisable"); }

		internal static void Activate(GameObject go) {
			if (suppress > 0 || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) { if (!go.activeInHierarchy) return; Wake(c); }
			foreach (Transform child in go.transform._children.ToList()) if (child.gameObject._activeSelf) Activate(child.gameObject);
		}
		internal static void Deactivate(GameObject go) {
			if (go.isAsset) return;
			foreach (Component c in go.components.ToList()) {
				Behaviour b = c as Behaviour;
				if ((object)b != null && b.onEnabled) Disable(b);
			}
			coroutines.RemoveAll(co => (object)co.owner._gameObject == go);
			foreach (Transform child in go.transform._children.ToList()) Deactivate(child.gameObject);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if ((object)owner._gameObject == null || !owner._gameObject.activeInHierarchy) {
				Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = name, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name)).ToList()) {
				co.done = true;
				coroutines.Remove(co);
			}
		}
		static void Advance(Coroutine co) {
			co.lastFrame = frame;
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) {
					Exceptions.Add(e);
					Log("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
					co.stack.Clear(); break;
				}
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitingOn = y;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}
		static bool Ready(Coroutine co) {
			object w = co.waitingOn;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is WaitForEndOfFrame) return false;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}
		static bool Alive(Coroutine co) {
			GameObject go = co.owner._gameObject;
			return !co.done && (object)go != null && !go.destroyed && go.activeInHierarchy;
		}

		// ---- frames ----
		/// <summary>Queues a call for a later frame: how the SDK stand-ins answer a request.</summary>
		public static void Later(Action action) { later.Add(new KeyValuePair<int, Action>(frame, action)); }

		public static void Step() {
			frame++;
			Time._unscaledDeltaTime = FrameTime;
			Time._deltaTime = FrameTime * Time.timeScale;
			Time._time += Time._deltaTime;
			List<Behaviour> all = SceneObjects().SelectMany(o => o.components).OfType<Behaviour>().ToList();
			foreach (Behaviour b in all) {
				if (b is MonoBehaviour && b.awoken && !b.started && b._enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.started = true;
					IEnumerator e = Message(b, "Start") as IEnumerator;
					if (e != null) StartCoroutine((MonoBehaviour)b, e, null);
				}
			}
			foreach (Behaviour b in all) if (Runs(b)) Message(b, "Update");
			foreach (Coroutine co in coroutines.ToList()) {
				if (!Alive(co)) { coroutines.Remove(co); continue; }
				if (co.lastFrame != frame && Ready(co)) Advance(co);
			}
			foreach (KeyValuePair<int, Action> a in later.Where(a => a.Key < frame).ToList()) {
				later.Remove(a);
				try { a.Value(); } catch (Exception e) { Exceptions.Add(e); Log("Exception: " + e); }
			}
			foreach (Behaviour b in all) if (Runs(b)) Message(b, "LateUpdate");
			foreach (Coroutine co in coroutines.ToList()) {
				if (!Alive(co)) { coroutines.Remove(co); continue; }
				if (co.waitingOn is WaitForEndOfFrame) Advance(co);
			}
			Input.keysUp.Clear();
			FlushDestroy();
			FlushLoads();
		}
		static bool Runs(Behaviour b) { return b is MonoBehaviour && b.started && b._enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds) {
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		// ---- destroying ----
		internal static void QueueDestroy(Object obj) {
			if ((object)obj == null || obj.destroyed || obj.isAsset) return;
			destroyQueue.Add(obj);
		}
		internal static void FlushDestroy() {
			while (destroyQueue.Count > 0) {
				List<Object> queue = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in queue) {
					if (o.destroyed) continue;
					GameObject go = o as GameObject;
					if ((object)go != null) {
						if (go.activeInHierarchy) Deactivate(go);
						SendDestroy(go);
						if ((object)go.transform._parent != null) go.transform.parent = null;
					} else {
						Component c = (Component)o;
						Behaviour b = c as Behaviour;
						if ((object)b != null && b.onEnabled) Disable(b);
						if ((object)b != null && b.awoken) Message(b, "OnDestroy");
						c._gameObject.components.Remove(c);
						c.destroyed = true;
					}
				}
			}
		}
		static void SendDestroy(GameObject go) {
			foreach (Component c in go.components.ToList()) {
				Behaviour b = c as Behaviour;
				if ((object)b != null && b.awoken) Message(b, "OnDestroy");
			}
			foreach (Transform child in go.transform._children.ToList()) SendDestroy(child.gameObject);
			MarkDestroyed(go);
		}
		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(co => (object)co.owner._gameObject == go);
			foreach (Transform child in go.transform._children.ToList()) MarkDestroyed(child.gameObject);
		}

		// ---- scenes ----
		internal static AsyncOperation RequestLoad(string name, bool additive, bool async) {
			AsyncOperation op = new AsyncOperation { scene = name, additive = additive, _progress = async ? 0 : 0.5f };
			loads.Add(op);
			return op;
		}
		static void FlushLoads() {
			foreach (AsyncOperation op in loads.ToList()) {
				op._progress += 0.5f;
				if (op._progress < 1) continue;
				loads.Remove(op);
				LoadScene(op.scene, op.additive);
				op._isDone = true;
			}
		}
		/// <summary>Builds the named scene now; all but DontDestroyOnLoad objects go first unless additive.</summary>
		public static void LoadScene(string name, bool additive = false) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Log("Error: scene '" + name + "' is not registered"); return; }
			List<GameObject> survivors = new List<GameObject>();
			if (!additive) {
				foreach (GameObject go in SceneObjects().Where(o => (object)o.transform._parent == null)) {
					if (go.dontDestroy) survivors.Add(go); else QueueDestroy(go);
				}
				FlushDestroy();
			}
			Log("Loading scene " + name + (additive ? " (additive)" : ""));
			int before = objects.Count;
			suppress++;
			try { build(); } finally { suppress--; }
			List<GameObject> built = objects.Skip(before).Where(o => (object)o.transform._parent == null).ToList();
			if (!additive) Application._loadedLevelName = name;
			foreach (GameObject root in built) if (!root.destroyed) Activate(root);
			// The message carries no level index, so an OnLevelWasLoaded taking an int receives 0,
			// while Unity passes the loaded level's index.
			if (!additive) foreach (GameObject go in survivors) if (!go.destroyed) SendMessage(go, "OnLevelWasLoaded", null, false);
		}

		// ---- cloning ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original)._gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone;
			bool wasMaking = makingAssets;
			makingAssets = false;
			suppress++;
			try {
				clone = CloneTree(source, map);
				foreach (KeyValuePair<object, object> kv in map.ToList()) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
				clone.name = source.name + "(Clone)";
				if (position.HasValue) clone.transform.localPosition = position.Value;
				if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
			} finally { suppress--; makingAssets = wasMaking; }
			Activate(clone);
			return original is GameObject ? (Object)clone : (Object)map[original];
		}
		static GameObject CloneTree(GameObject source, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			map[source] = go;
			go.tag = source.tag; go.layer = source.layer; go._activeSelf = source._activeSelf;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				Behaviour b = c as Behaviour;
				if ((object)b != null) ((Behaviour)copy)._enabled = b._enabled;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform._children) CloneTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}
		static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object) };
		/// <summary>Copies the fields Unity serializes, pointing references into the clone.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); !engineTypes.Contains(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}
		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array) {
				Array a = (Array)v, copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) list.Add(CopyValue(o, map));
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType) {
				object copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
				CopyFields(v, copy, map);
				return copy;
			}
			// A value of any other type, such as a Dictionary, ends up shared by the original and
			// the clone; Unity does not copy such a field, so the clone keeps its own initial
			// value.
			return v;
		}

		public static IEnumerable<KeyValuePair<string, object>> PlayerPrefsValues() { return PlayerPrefs.All(); }

		// ---- input from the start ----
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

		internal static byte[] BlankPng(int width, int height) {
			width = Math.Max(1, width); height = Math.Max(1, height);
			MemoryStream raw = new MemoryStream();
			for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width * 4], 0, width * 4); }
			MemoryStream z = new MemoryStream();
			using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BE(ihdr, 0, width); BE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(MemoryStream s, string type, byte[] data) {
			byte[] head = new byte[8];
			BE(head, 0, data.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte x in head.Skip(4).Concat(data)) {
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			BE(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}
}
