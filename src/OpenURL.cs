using UnityEngine;

public class OpenURL : MonoBehaviour {

	/// <summary>
	/// Opened by a tap through the platform's browser.
	/// </summary>
	public string url = "https://studio.example/";
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnMouseUpAsButton () {
		Application.OpenURL (url);
	}
}
