// Stand-in for the GameAnalytics plug-in (an analytics service, not rebuilt): reports each design
// event on standard output.
using UnityEngine;

public static class GA {
	public static class API {
		public static class Design {
			public static void NewEvent (string eventName, float eventValue, Vector3 position) {
				Engine.Report ("analytics event: " + eventName + " " + eventValue + " at " + position);
			}
		}
	}
}
