// Stand-in for the Unity 4 engine (not the engine itself): objects, game objects, components and
// transforms, with only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		/// <summary>
		/// Compares references only, so a destroyed object does not equal null here, while Unity's
		/// Equals treats it as null.
		/// </summary>
		public override bool Equals (object o) {
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public override string ToString () {
			return name;
		}

		/// <summary>
		/// The rotation argument is ignored, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject copy = Engine.CloneTree (source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour> ()) {
				Engine.Call (b, "Awake");
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		public static void Destroy (Object obj) {
			Engine.pending.Add (obj);
		}

		public static void DestroyImmediate (Object obj) {
			Engine.DestroyNow (obj);
		}

		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}

		public static Object FindObjectOfType (Type type) {
			return FindObjectsOfType (type).FirstOrDefault ();
		}

		public static Object[] FindObjectsOfType (Type type) {
			List<Component> found = Engine.objects.SelectMany (go => go.components).Where (c => type.IsInstanceOfType (c)).ToList ();
			Object[] result = (Object[])Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				result[i] = found[i];
			}
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Attach (new Transform ());
			Engine.objects.Add (this);
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (GetComponent (required.type) == null) {
					AddComponent (required.type);
				}
			}
			Component c = Attach ((Component)Activator.CreateInstance (type, true));
			// Unity's serialiser leaves public strings empty and public arrays of length 0.
			foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue (c) == null && f.FieldType == typeof (string)) {
					f.SetValue (c, "");
				} else if (f.GetValue (c) == null && f.FieldType.IsArray) {
					f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				}
			}
			if (c is MonoBehaviour) {
				Engine.Call ((MonoBehaviour)c, "Awake");
			}
			return c;
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T> ().Where (c => !c.destroyed).ToArray ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T> (GetComponents<T> ());
			foreach (Transform child in transform.children) {
				found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>Calls the named method, private too, on every behaviour of this object; none need have it.</summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				Engine.Call (b, methodName);
			}
		}

		/// <summary>
		/// Compares whole names over every scene object, while Unity reads a name containing / as a
		/// path in the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () where T : Component {
			return gameObject.GetComponents<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain property: setting it calls neither OnEnable nor OnDisable, unlike Unity, which
		/// does.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, at = Time.realtimeSinceStartup + time });
		}

		/// <summary>The engine's log: standard error.</summary>
		public static void print (object message) {
			Console.Error.WriteLine (message);
		}
	}

	/// <summary>Position and scale follow the parent; the z angle is kept per transform.</summary>
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		Vector3 angles;

		Vector3 LossyScale () {
			return parentTransform == null ? localScale : Vector3.Scale (parentTransform.LossyScale (), localScale);
		}

		public Vector3 position {
			get {
				return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.LossyScale (), localPosition);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
				} else {
					Vector3 s = parentTransform.LossyScale (), d = value - parentTransform.position;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (value.x, value.y, (value.z % 360f + 360f) % 360f); }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>
		/// relativeTo is ignored and the move always happens in world space, while Unity's
		/// Space.Self moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation, Space relativeTo) {
			position = position + translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			eulerAngles = eulerAngles + new Vector3 (xAngle, yAngle, zAngle);
		}
	}
}
