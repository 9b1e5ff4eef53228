using UnityEngine;

public class ToggleScreen : MonoBehaviour {
	
	public GuiScreen screen;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseUpAsButton()
	{
		if(screen != null)
		{
			// An unassigned screen makes the click do nothing.
			screen.Toggle();
		}
	}
}
