using UnityEngine;

public class Stalk : MonoBehaviour {

	public Transform target;
	public Transform _transform;
	/// <summary>
	/// Each flag copies one axis from the target, leaving the others where they are.
	/// </summary>
	public bool x, y, z;

	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			Vector3 position = _transform.position;
			if (x) {
				position.x = target.position.x;
			}
			if (y) {
				position.y = target.position.y;
			}
			if (z) {
				position.z = target.position.z;
			}
			_transform.position = position;
		}
	}
}
