using UnityEngine;

public class LevelIcon : MonoBehaviour {

	public string id;
	public int index;
	public bool enabled;

	// Use this for initialization
	void Start () {
		enabled = true;
		// An empty id is filled from the index, so icons can be set up by index alone.
		if (id.Length < 1) {
			id = LevelController.GetLevelIdByIndex (index);
		}
		// The first icon is always open; the others open once the level before them in play order
		// is completed.
		if (!LevelController.IsCompleted (LevelController.PrevLevel (id)) && index > 0) {
			enabled = false;
		}
	}

	/// <summary>
	/// Click to level tile
	/// </summary>
	private void OnMouseUpAsButton () {
		if (enabled) {
			Application.LoadLevel (id);
		}
	}
}
