// Stand-in for the Google Analytics plug-in (an analytics service, not rebuilt): one object kept
// across scenes that reports each screen hit on standard output.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void LogScreen (string title) {
		Engine.Report ("analytics screen: " + title);
	}
}
