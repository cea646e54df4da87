using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The typed commands: what the engine and NGUI's input camera would deliver. Each command but
/// wait, show, prefs and quit is followed by one frame.
///   click X | press X | release X        OnClick, OnPress(true), OnPress(false) on X
///   call X Method [arg]                   the method a scene's NGUI button calls on X
///   key Escape|Space                      a key let go
///   tilt X                                the device tilted: Input.acceleration.x
///   trigger X Y | untrigger X Y           Y's colliders enter or leave X's trigger
///   collide X                             a collision with X
///   pause | resume                        OnApplicationPause
///   load Scene                            what a button that changes scenes does
///   menu Assets/Create/...                an editor menu entry
///   wait S                                S simulated seconds of frames
///   show [X] | prefs | quit
/// </summary>
public static class Commands
{
	/// <summary>Runs one command line; false when it asks to quit.</summary>
	public static bool Run(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : null;
		switch (w[0]) {
		case "click": Send(arg, "OnClick", null, false); break;
		case "press": Send(arg, "OnPress", true, true); break;
		case "release": Send(arg, "OnPress", false, true); break;
		case "call": Call(arg, w.Length > 2 ? w[2] : "", w.Length > 3 ? w[3] : null); break;
		case "key": Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
		case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); break;
		case "trigger": Contact(arg, w.Length > 2 ? w[2] : null, "OnTriggerEnter"); break;
		case "untrigger": Contact(arg, w.Length > 2 ? w[2] : null, "OnTriggerExit"); break;
		case "collide": Send(arg, "OnCollisionEnter", new Collision(), true); break;
		case "pause": case "resume":
			foreach (GameObject go in Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList()) {
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
					MethodInfo m = Find(b.GetType(), "OnApplicationPause");
					if (m != null) Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { w[0] == "pause" } : null);
				}
			}
			break;
		case "load": Application.LoadLevel(arg); break;
		case "menu": if (!UnityEditor.AssetDatabase.RunMenuItem(line.Trim().Substring(5).Trim())) Console.WriteLine("no menu entry " + arg); return true;
		case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
		case "show": Show(arg); return true;
		case "prefs":
			foreach (KeyValuePair<string, object> kv in Host.PlayerPrefsValues())
				Console.WriteLine(kv.Key + " = " + System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			return true;
		case "quit": return false;
		default: Console.WriteLine("unknown command: " + w[0]); return true;
		}
		Host.Step();
		return true;
	}

	/// <summary>An active object by name or path; a clone answers to its prefab's name too.</summary>
	public static GameObject Find(string name) {
		if (name == null) return null;
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name + "(Clone)");
	}

	static GameObject Need(string name) {
		GameObject go = Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	static void Send(string name, string message, object value, bool hasArg) {
		GameObject go = Need(name);
		if (go == null) return;
		if (hasArg) go.SendMessage(message, value); else go.SendMessage(message);
	}

	static void Contact(string trigger, string other, string message) {
		GameObject x = Need(trigger), y = Need(other);
		if (x == null || y == null) return;
		foreach (Collider c in y.GetComponentsInChildren<Collider>()) {
			if (!x.activeInHierarchy || x.GetComponent<Collider>() == null || !x.GetComponent<Collider>().enabled) return;
			x.SendMessage(message, c);
		}
	}

	static void Call(string name, string method, string arg) {
		GameObject go = Need(name);
		if (go == null) return;
		foreach (Component c in go.GetComponents<Component>()) {
			MethodInfo m = Find(c.GetType(), method);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { ToArg(arg, ps[0].ParameterType) };
			Invoke(c, m, args);
			return;
		}
		Console.WriteLine("no method " + method + " on " + name);
	}

	static object ToArg(string arg, Type type) {
		if (type == typeof(string)) return arg;
		if (type == typeof(GameObject)) return Find(arg);
		if (type == typeof(Transform)) { GameObject go = Find(arg); return go == null ? null : go.transform; }
		if (type.IsEnum) return Enum.Parse(type, arg, true);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static MethodInfo Find(Type type, string name) {
		for (Type t = type; t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m != null) return m;
		}
		return null;
	}

	static void Invoke(object target, MethodInfo m, object[] args) {
		try { m.Invoke(target, args); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	/// <summary>Prints the active objects (under X when given) with their label texts.</summary>
	public static void Show(string under) {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		IEnumerable<Transform> roots = under != null ? new[] { Need(under) }.Where(g => g != null).Select(g => g.transform)
			: Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
		foreach (Transform t in roots) Print(t, 0);
	}

	static void Print(Transform t, int depth) {
		if (!t.gameObject.activeInHierarchy) return;
		string line = new string(' ', depth * 2) + t.name;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) line += ": \"" + label.text + "\"";
		CarController car = t.GetComponent<CarController>();
		if (car != null) line += " [" + car + (car.enabled ? "" : ", off") + "]";
		if (t.GetComponent<UIPanel>() != null || t.GetComponent<MenuCamera>() != null || t.GetComponent<Sphere>() != null || t.GetComponent<FastSphere>() != null || t.GetComponent<SphereDistance>() != null)
			line += " at " + t.position;
		Console.WriteLine(line);
		foreach (Transform child in t) Print(child, depth + 1);
	}
}
