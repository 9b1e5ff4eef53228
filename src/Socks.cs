using UnityEngine;

public class Socks : MonoBehaviour {
	
	public Transform start;
	
	// Update is called once per frame
	void Update () {
		// A limitTryes of 0 gives a non-finite scale.
		float scale = (float)LevelController.instance.currentTryes / LevelController.instance.limitTryes;
		print(scale);
		
		transform.localScale = new Vector3(1, scale, 1);
		// The meter grows as tries are used: at scale 0 it sits at start, at scale 1 at zero.
		transform.localPosition = new Vector3(transform.localPosition.x, start.localPosition.y + scale*(0 - start.localPosition.y), transform.localPosition.z);
	}
}
