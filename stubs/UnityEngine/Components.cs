// Stand-in for the Unity 4 engine (not the engine itself): the built-in components and assets the
// game uses, with no rendering, physics or audio output. Sounds, gizmos and the Android vibrator
// are reported on standard output, a line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Returns the first Camera among the scene's components, whatever its tag, unlike Unity,
		/// which returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType (typeof (Camera)); } }
	}

	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 center;
	}

	public class PolygonCollider2D : Component {
		public Vector2[] path = new Vector2[0];

		/// <summary>
		/// The index is ignored and the whole path replaced, unlike Unity, which keeps a separate
		/// path per index.
		/// </summary>
		public void SetPath (int index, Vector2[] points) {
			path = (Vector2[])points.Clone ();
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		bool muted, playing;

		public bool isPlaying { get { return playing; } }

		public bool mute {
			get { return muted; }
			set {
				if (muted != value) {
					Engine.Report ("sound " + (value ? "muted: " : "unmuted: ") + name);
				}
				muted = value;
			}
		}

		public void Play () {
			playing = true;
			Engine.Report ("sound played: " + name + (muted ? " (muted)" : ""));
		}

		public void Stop () {
			playing = false;
			Engine.Report ("sound stopped: " + name);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Engine.Report ("sound played: " + clip.name + " at " + position);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue (name, out v) && (bool)v; }
		public float GetFloat (string name) { object v; return parameters.TryGetValue (name, out v) ? (float)v : 0f; }

		public override string ToString () {
			return string.Join (", ", parameters.Select (p => p.Key + " " + p.Value));
		}
	}

	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawIcon (Vector3 center, string name, bool allowScaling) {
			Engine.Report ("gizmo icon: " + name + " at " + center);
		}

		public static void DrawCube (Vector3 center, Vector3 size) {
			Engine.Report ("gizmo cube: " + color + " at " + center + " size " + size);
		}
	}

	/// <summary>A stand-in device behind the Android plug-in: it only reports each call.</summary>
	public class AndroidJavaObject {
		string className;

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			Engine.Report ("android: new " + className);
		}

		public void Call (string methodName, params object[] args) {
			Engine.Report ("android: " + className + "." + methodName + "(" + string.Join (", ", args.Select (Format)) + ")");
		}

		/// <summary>
		/// Only reports the call and returns the default of T, where Unity returns the Java
		/// method's result.
		/// </summary>
		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return default (T);
		}

		static string Format (object arg) {
			Array array = arg as Array;
			return array == null ? arg.ToString () : "[" + string.Join (", ", array.Cast<object> ()) + "]";
		}
	}
}
