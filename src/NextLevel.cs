/*
 * A tap loads the level named by LevelController.NextLevel for the current level id; when that
 * name is empty, Start destroys the button instead.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class NextLevel : MonoBehaviour {
	
	// Use this for initialization
	
	void Start()
	{
		string nextLevelName = LevelController.NextLevel(LevelController.instance.id);
		
		if(nextLevelName.Length < 1)
			Destroy(gameObject);
	}
	
	void OnMouseUpAsButton()
	{
		string nextLevelName = LevelController.NextLevel(LevelController.instance.id);
		
		if(nextLevelName.Length > 0)
			Application.LoadLevel(nextLevelName);
	}
}
