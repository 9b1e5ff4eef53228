/*
 * A button that flips a bool setting stored through Utils, loaded in Start with def as its
 * default. Each Update shows sprites[1] when the value is true and sprites[0] when it is false.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class ToggleBoolSetting : MonoBehaviour {
	
	public SpriteRenderer sr;
	public Sprite[] sprites;
	
	public string settingId;
	public bool def;
	public bool value;
	
	// Use this for initialization
	void Start () {
		if(sr == null)
		{
			sr = GetComponentInChildren<SpriteRenderer>();
		}
		
		value = Utils.PlayerPrefsGetBool(settingId, def);
	}
	
	void SelectSprite () {
		if(sr == null || sprites.Length < 2)
			return;
		int index = 0;
		if(value)
			index = 1;
		sr.sprite = sprites[index];
	}
	
	void OnMouseUpAsButton()
	{
		value = !value;
		Utils.PlayerPrefsSetBool(settingId, value);
	}

	void Update () {
		SelectSprite();
	}
}
