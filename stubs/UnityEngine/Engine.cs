// Stand-in for the Unity 4 engine (not the engine itself): the scene, its frame loop and scene
// loading, driven by the host (the example program or the tests). Scenes are built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public class Invocation {
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Object> pending = new List<Object> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>Builds the named scene in code, as the scene file would hold it.</summary>
		public static Action<string> sceneBuilder;

		/// <summary>What the stand-ins do goes to standard output, a line each.</summary>
		public static void Report (string line) {
			Console.Out.WriteLine (line);
		}

		/// <summary>Keeps a game object out of the scene, as a prefab asset: not found, not updated.</summary>
		public static void KeepAsPrefab (GameObject go) {
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				KeepAsPrefab (child.gameObject);
			}
		}

		// A copy, so that callbacks may add and destroy objects while it is walked.
		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (go => go.GetComponents<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Calls a parameterless method by name, private too; an exception is logged and the caller goes on.</summary>
		public static void Call (MonoBehaviour target, string name) {
			string key = target.GetType ().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				m = methods[key] = target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			if (m == null || target.destroyed) {
				return;
			}
			try {
				m.Invoke (target, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " in " + key);
			}
		}

		/// <summary>Calls the method on every behaviour of the scene (OnDrawGizmos).</summary>
		public static void Broadcast (string name) {
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, name);
			}
		}

		/// <summary>One frame: Start, Update, LateUpdate, the due Invokes, then time moves on.</summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = Time.smoothDeltaTime = deltaTime;
			Flush ();
			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour b in all) {
				if (b.enabled && !b.destroyed && started.Add (b)) {
					Call (b, "Start");
				}
			}
			foreach (string step in new string[] { "Update", "LateUpdate" }) {
				foreach (MonoBehaviour b in all) {
					if (b.enabled && started.Contains (b)) {
						Call (b, step);
					}
				}
			}
			foreach (Invocation i in invokes.Where (i => i.at <= Time.realtimeSinceStartup).ToList ()) {
				invokes.Remove (i);
				Call (i.target, i.method);
			}
			Time.realtimeSinceStartup += deltaTime;
			Flush ();
		}

		// Objects destroyed during a frame, or while a scene is built, go at its end.
		static void Flush () {
			foreach (Object o in pending.ToList ()) {
				DestroyNow (o);
			}
			pending.Clear ();
		}

		internal static void DestroyNow (Object o) {
			GameObject go = o as GameObject;
			if (go == null) {
				o.destroyed = true;
				((Component)o).gameObject.components.Remove ((Component)o);
				return;
			}
			foreach (Transform child in go.transform.children.ToList ()) {
				DestroyNow (child.gameObject);
			}
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			objects.Remove (go);
		}

		/// <summary>Destroys all but what DontDestroyOnLoad kept, then builds the scene.</summary>
		internal static void Load (string name) {
			foreach (GameObject go in objects.Where (go => go.transform.parent == null && !go.kept).ToList ()) {
				DestroyNow (go);
			}
			Flush ();
			invokes.RemoveAll (i => !i.target);
			Report ("scene loaded: " + name);
			if (sceneBuilder != null) {
				sceneBuilder (name);
			}
			Flush ();
		}

		/// <summary>A fresh engine, as at the start of the program (for the tests).</summary>
		public static void Reset () {
			foreach (GameObject go in objects.Where (go => go.transform.parent == null).ToList ()) {
				DestroyNow (go);
			}
			pending.Clear ();
			invokes.Clear ();
			started.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.realtimeSinceStartup = 0;
			Input.mouseHeld = false;
			Application.isEditor = false;
		}

		internal static GameObject CloneTree (GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject (source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				map[c] = copy.Attach ((Component)Activator.CreateInstance (c.GetType (), true));
			}
			foreach (Transform child in source.transform.children) {
				Transform t = CloneTree (child.gameObject, map).transform;
				t.parent = copy.transform;
				t.localPosition = child.localPosition;
			}
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				CopyFields (c, (Component)map[c], map);
			}
			return copy;
		}

		// Copies what Unity serialises: public fields of scripts, all data of the stand-in components;
		// references inside the copied tree point at the copies.
		static void CopyFields (Component from, Component to, Dictionary<object, object> map) {
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsPublic || t.Namespace == "UnityEngine") {
						f.SetValue (to, Remap (f.GetValue (from), map));
					}
				}
			}
			if (from is Behaviour) {
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
		}

		static object Remap (object value, Dictionary<object, object> map) {
			object mapped;
			if (value != null && map.TryGetValue (value, out mapped)) {
				return mapped;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			return value;
		}
	}
}
