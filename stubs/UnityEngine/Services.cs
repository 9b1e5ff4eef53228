// Stand-in for the Unity 4 engine (not the engine itself): time, input, screen, application,
// player preferences (kept in memory for the run), enums and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>Advanced by the engine's frames, not by the clock.</summary>
	public static class Time {
		public static float realtimeSinceStartup;
		public static float deltaTime = 0.02f;
		public static float smoothDeltaTime = 0.02f;
	}

	/// <summary>The host sets the pointer while it presses an object.</summary>
	public static class Input {
		public static bool mouseHeld;
		public static Vector3 mousePosition;

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform {
		OSXEditor,
		WindowsEditor,
		Android,
		IPhonePlayer
	}

	public enum Space {
		World,
		Self
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isEditor;
		public static string loadedLevelName = "";

		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Engine.Load (name);
		}

		public static void OpenURL (string url) {
			Engine.Report ("url opened: " + url);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static bool HasKey (string key) {
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key) {
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;

		public RequireComponent (Type type) {
			this.type = type;
		}
	}

	public sealed class NotConvertedAttribute : Attribute {
	}

	public sealed class NotRenamedAttribute : Attribute {
	}
}
