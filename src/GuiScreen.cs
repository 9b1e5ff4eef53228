/*
 * Toggle moves the object between the local position saved in Start and neededPosition, and show
 * records which of the two it is at.
 */
using UnityEngine;

public class GuiScreen : MonoBehaviour {
	
	public Vector3 startPosition;
	public Vector3 neededPosition;
	public Transform _transform;

	public bool show;
	
	// Use this for initialization
	void Start () {
		_transform = transform;
		startPosition = _transform.localPosition;
	}
	
	public void Toggle()
	{
		show = !show;
		
		if(show)
		{
			_transform.localPosition = neededPosition;
		}else{
			_transform.localPosition = startPosition;
		}
	}
}
