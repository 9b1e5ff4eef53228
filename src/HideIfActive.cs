using UnityEngine;

public class HideIfActive : MonoBehaviour {
	
	public GuiScreen[] screens;
	public SpriteRenderer sr;
	
	public bool show = true;
	
	// Use this for initialization
	void Start () {
		if(sr == null)
		{
			sr = GetComponentInChildren<SpriteRenderer>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		bool active = true;
		// The sprite is shown only while no listed screen is open. The renderer is touched only
		// when that state changes.
		foreach(GuiScreen screen in screens){
			if(screen.show)
			{
				active = false;
				break;
			}
		}
		
		if(show != active)
		{
			show = active;
			sr.enabled = show;
		}
		
	}
}
