// The engine's part of the game at run time, and no more: runs as the Android player, loads the
// menu, then turns typed commands into taps and frames and shows objects as the inspector would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Turns typed commands into engine calls: Run reads lines, Command dispatches each one to Wait,
/// Press, Set or Show, and Run prints whatever lines come back.
/// </summary>
public static class Host {

	/// <summary>
	/// Seconds per frame; Wait turns seconds into frames with it, so 1 s is 50 frames.
	/// </summary>
	const float FrameTime = 0.02f;
	/// <summary>
	/// Seconds that the hero's Trying flag has stayed true without a break. Frame sets it back to 0
	/// when the flag drops or when TryCell is sent.
	/// </summary>
	static float trying;

	public static void Main () {
		Start ();
		Run (Console.In);
	}

	public static void Start () {
		// Both are set before the first load: the menu's objects come from the scene builder, and
		// each script's Awake runs as it is added, so it already sees the platform.
		Application.platform = RuntimePlatform.Android;
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel ("Menu");
	}

	public static void Run (TextReader input) {
		string line;
		while ((line = input.ReadLine ()) != null) {
			line = line.Trim ();
			// Blank lines and lines starting with # are skipped. Splitting drops the empty words
			// that runs of spaces would give, and a trimmed non-empty line always yields words[0].
			if (line.Length > 0 && !line.StartsWith ("#")) {
				foreach (string output in Command (line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))) {
					Console.WriteLine (output);
				}
			}
		}
	}

	/// <summary>
	/// Returns the lines to print: nothing on success, one error line, or the Show listing.
	/// words[1] is the object name, or empty when there is none.
	/// </summary>
	public static IEnumerable<string> Command (params string[] words) {
		string name = words.Length > 1 ? words[1] : "";
		// The object is looked up before the verb is known; only tap, hold, set and show use it,
		// and they check it for null below.
		GameObject target = GameObject.Find (name);
		float seconds;
		if (words[0] == "load" && words.Length == 2) {
			Application.LoadLevel (name);
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Wait (seconds);
		} else if (words[0] == "gizmos") {
			Engine.Broadcast ("OnDrawGizmos");
		} else if (words[0] != "tap" && words[0] != "hold" && words[0] != "set" && words[0] != "show" || words.Length < 2) {
			return new string[] { "error: unknown command: " + string.Join (" ", words) };
		} else if (target == null) {
			return new string[] { "error: no object named " + name };
		} else if (words[0] == "show") {
			return Show (target);
		} else if (words[0] == "set") {
			// For "set Hero speed 3" the field is speed and the value 3. Words after the field are
			// joined with single spaces, and a missing field gives an empty name, which Set
			// reports as no field.
			return Set (target, words.Length > 2 ? words[2] : "", string.Join (" ", words.Skip (3)));
		} else {
			Press (target, words[0] == "hold" ? 1f : 0f);
		}
		return new string[0];
	}

	/// <summary>One frame. The hero's "Trying" clip is the engine's: after 0.5 s it sends its event, TryCell.</summary>
	public static void Frame () {
		Engine.Frame (FrameTime);
		PlayerController hero = PlayerController.instance;
		if (hero != null && hero.animator != null && hero.animator.GetBool ("Trying")) {
			trying += FrameTime;
			// The tolerance lets 25 float additions of 0.02, which can fall just short of 0.5,
			// still fire on the 25th frame.
			if (trying >= 0.5f - 1e-4f) {
				trying = 0;
				hero.gameObject.SendMessage ("TryCell");
			}
		} else {
			trying = 0;
		}
	}

	public static void Wait (float seconds) {
		// Math.Round rounds halves to even: 0.03 s is 1.5 frames and gives 2, while 0.01 s is 0.5
		// and gives 0.
		for (int i = 0; i < Math.Round (seconds / FrameTime); i++) {
			Frame ();
		}
	}

	/// <summary>A tap (held 0 s, then one frame) or a press held for some seconds of frames.</summary>
	public static void Press (GameObject target, float seconds) {
		// A tap gets one frame after release so that the up messages take effect. A hold gets
		// none, because its frames already ran while it was held.
		target.SendMessage ("OnMouseDown");
		Wait (seconds);
		target.SendMessage ("OnMouseUp");
		target.SendMessage ("OnMouseUpAsButton");
		if (seconds == 0) {
			Frame ();
		}
	}

	/// <summary>
	/// Only the first component, in the order added, that has a public instance field of that name
	/// takes the value. A parse or assignment failure leaves the field as it was.
	/// </summary>
	static string[] Set (GameObject target, string field, string value) {
		foreach (Component c in target.GetComponents<Component> ()) {
			FieldInfo f = c.GetType ().GetField (field, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) {
				try {
					f.SetValue (c, Parse (f.FieldType, value));
					return new string[0];
				} catch (Exception) {
					return new string[] { "error: " + value + " is no " + f.FieldType.Name };
				}
			}
		}
		return new string[] { "error: " + target.name + " has no field " + field };
	}

	static object Parse (Type type, string text) {
		// Empty pieces are dropped: "1,,2" gives two elements, and an empty text gives an empty
		// array.
		if (type.IsArray) {
			string[] parts = text.Split (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			Array array = Array.CreateInstance (type.GetElementType (), parts.Length);
			for (int i = 0; i < parts.Length; i++) {
				array.SetValue (Parse (type.GetElementType (), parts[i].Trim ()), i);
			}
			return array;
		}
		// Enums parse by name. Any other type that is not IConvertible, such as the vectors,
		// throws here, and Set turns that into an error.
		return type.IsEnum ? Enum.Parse (type, text) : Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}

	public static List<string> Show (GameObject target) {
		List<string> lines = new List<string> { target.name + " at " + target.transform.position + " angle " + Format (target.transform.eulerAngles.z) };
		// Transform is skipped, since the first line already gives its position and angle.
		// Properties are limited to those declared on the component's own type, which leaves out
		// inherited ones such as gameObject or enabled.
		foreach (Component c in target.GetComponents<Component> ().Where (c => !(c is Transform))) {
			string type = c.GetType ().Name;
			if (c is Animator) {
				lines.Add (type + " = " + c.ToString ());
			}
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				lines.Add (type + "." + f.Name + " = " + Format (f.GetValue (c)));
			}
			foreach (PropertyInfo p in c.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				lines.Add (type + "." + p.Name + " = " + Format (p.GetValue (c)));
			}
		}
		return lines;
	}

	/// <summary>
	/// A destroyed object is cast to Object so that its overloaded == reports it as null. Arrays
	/// are formatted item by item through this method, and floats keep at most three decimals:
	/// 1.23456 gives 1.235, and 90 gives 90.
	/// </summary>
	static string Format (object value) {
		Array array = value as Array;
		if (value == null || value is Object && (Object)value == null) {
			return "null";
		}
		if (value is Object) {
			return ((Object)value).name;
		}
		if (array != null) {
			return string.Join (", ", array.Cast<object> ().Select (Format));
		}
		return value is float ? ((float)value).ToString ("0.###", CultureInfo.InvariantCulture) : Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
