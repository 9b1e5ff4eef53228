using UnityEngine;

public class RestartLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseUpAsButton()
	{
		// Restarting is left entirely to LevelController.
		LevelController.Restart();
	}
}
