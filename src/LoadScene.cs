using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class LoadScene : MonoBehaviour {

	public string id;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseUpAsButton()
	{
		// id must name a scene in the build.
		Application.LoadLevel(id);
	}
}
