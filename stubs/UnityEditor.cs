// Stand-in for the Unity editor (UnityEditor): no editor, only what the three "Assets/Create/..."
// menu entries call. The project folder is Host.PersistentDataPath/Project (or
// UNITY_PROJECT_PATH); a created asset is written there as a text file of its fields.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MenuItem : Attribute
	{
		public readonly string menuItem;
		public MenuItem(string itemName) { menuItem = itemName; }
	}

	public static class Selection
	{
		public static UnityEngine.Object activeObject;
	}

	public static class EditorUtility
	{
		public static void FocusProjectWindow() { }
	}

	public static class AssetDatabase
	{
		public static string ProjectPath = Environment.GetEnvironmentVariable("UNITY_PROJECT_PATH") ?? Path.Combine(Host.PersistentDataPath, "Project");
		static readonly System.Collections.Generic.Dictionary<UnityEngine.Object, string> paths = new System.Collections.Generic.Dictionary<UnityEngine.Object, string>();

		public static string GetAssetPath(UnityEngine.Object asset) {
			string path;
			return (object)asset != null && paths.TryGetValue(asset, out path) ? path : string.Empty;
		}

		/// <summary>"Assets/New X.asset", or "Assets/New X 1.asset" and so on when that file is taken.</summary>
		public static string GenerateUniqueAssetPath(string path) {
			string dir = Path.GetDirectoryName(path), stem = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
			string candidate = path;
			for (int i = 1; File.Exists(Path.Combine(ProjectPath, candidate)); i++) candidate = Path.Combine(dir, stem + " " + i + ext).Replace('\\', '/');
			return candidate;
		}

		public static void CreateAsset(UnityEngine.Object asset, string path) {
			string file = Path.Combine(ProjectPath, path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			var fields = asset.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(f => "  " + f.Name + ": " + Format(f.GetValue(asset)));
			File.WriteAllLines(file, new[] { asset.GetType().Name + ":" }.Concat(fields));
			paths[asset] = path;
			Debug.Log("Created asset " + path);
		}

		static string Format(object v) {
			if (v == null) return "null";
			if (v is System.Collections.IEnumerable && !(v is string)) return "[" + string.Join(", ", ((System.Collections.IEnumerable)v).Cast<object>().Select(Format)) + "]";
			return v.ToString();
		}

		public static void SaveAssets() { }

		/// <summary>Runs the static method marked with this menu path, as the editor's menu does.</summary>
		public static bool RunMenuItem(string path) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				if (!a.GetReferencedAssemblies().Any(r => r.Name == typeof(MenuItem).Assembly.GetName().Name)) continue;
				foreach (Type t in a.GetTypes())
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
						MenuItem item = m.GetCustomAttribute<MenuItem>();
						if (item != null && item.menuItem == path) { m.Invoke(null, null); return true; }
					}
			}
			return false;
		}
	}
}
