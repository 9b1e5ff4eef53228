/*
 * Static wrapper around an Android Java vibration object: on Android, each call creates the object
 * on first use through init and forwards to the Java method of the same name. On any other
 * platform, calls do nothing and hasVibrator returns false.
 */
using UnityEngine;

public class Vibrate : MonoBehaviour {
	
	public static AndroidJavaObject vibrateActivityObject = null;
	public static bool initialized = false;
	
	public static void init() {
		vibrateActivityObject = new AndroidJavaObject("net.it_union.android.plugin.vibrate.vibrate");
		initialized = true;
	}
	
	public static bool hasVibrator() {
		if(Application.platform==RuntimePlatform.Android) {
			if(!initialized)	init();
			// The null check guards each forwarded call should init leave the object unset.
			if(vibrateActivityObject != null)
				return vibrateActivityObject.Call<bool>("hasVibrator");
		}
		return false;
	}
	
	public static void cancel() {
		if(Application.platform==RuntimePlatform.Android) {
			if(!initialized)	init();
			if(vibrateActivityObject != null)
				vibrateActivityObject.Call("cancel");
		}
	}

	/// <summary>
	/// millis is forwarded unchanged as a Java long argument.
	/// </summary>
	public static void VibratePlain(long millis) {
		if(Application.platform==RuntimePlatform.Android) {
			if(!initialized)	init();
			if(vibrateActivityObject != null)
				vibrateActivityObject.Call("vibrate",millis);
		}
	}
	
	/// <summary>
	/// pattern and repeat are passed through unchanged; their meaning is decided by the Java side.
	/// </summary>
	public static void VibratePattern(long[] pattern, int repeat) {
		if(Application.platform==RuntimePlatform.Android) {
			if(!initialized)	init();
			if(vibrateActivityObject != null)
				vibrateActivityObject.Call("vibrate",pattern,repeat);
		}
	}
}
