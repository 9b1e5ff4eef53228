using UnityEngine;

public class GoogleAnalyticsReportScene : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
		// The Google Analytics object may be missing from the scene; in that case only a message
		// is printed.
		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
			print("Sent to google analytics: loaded scene " + Application.loadedLevelName);
		}else{
			print("Google analytics object is not found");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
