using UnityEngine;

public class LevelIconElement : MonoBehaviour {

	public string id;	// Don't set it, otherwise will get something and override in update
	public string prefix;	// Its first part of id to get
	public bool isNeedToUseMapId = false; // Use id of LevelController if exists
	public string postfix;	// Its last part of id to get
	public bool checkPrefBool = true; // Instantly use id as full name
	public bool checkLevelAvailable = false; // Use prev. level
	public Color colorDisabled;	
	public Color colorEnabled;
	public SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		bool enabled = true;
		// The key is rebuilt each frame from prefix, optional level id and postfix, so any id set
		// in the inspector is overwritten.
		id = prefix;
		if (isNeedToUseMapId) {
			if (LevelController.instance != null) {
				id += LevelController.instance.id;
			} else {
				// In the menu, with no level running, the id comes from the parent LevelIcon,
				// which must exist.
				id += LevelController.GetLevelIdByIndex (transform.parent.GetComponent <LevelIcon> ().index);
			}
		}
		id += postfix;
		sr = GetComponent <SpriteRenderer> ();
		if (sr == null) {
			return;
		}
		// A missing key counts as disabled.
		if (checkPrefBool && !Utils.PlayerPrefsGetBool (id, false)) {
			enabled = false;
		}
		// Requires a LevelIcon on the parent, whose enabled flag is set in its Start.
		if (checkLevelAvailable && !transform.parent.GetComponent <LevelIcon> ().enabled) {
			enabled = false;
		}
		if (enabled) {
			sr.color = colorEnabled;
		} else {
			sr.color = colorDisabled;
		}
	}
}
