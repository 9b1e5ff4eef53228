using UnityEngine;

/// <summary>
/// Clicking this object makes the menu camera follow the given target.
/// </summary>
public class ChangeCamTarget : MonoBehaviour {

	public Transform target;
	public bool teleport = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnMouseUp () {
		MenuCamera cam = (MenuCamera) FindObjectOfType (typeof (MenuCamera));
		cam.target = target;
		if (teleport) {
			// Keeps the camera's own z so its depth from the scene does not change.
			cam.transform.position = new Vector3 (target.position.x, target.position.y, cam.transform.position.z);
		}
	}
}
