/*
 * Each frame glides this object toward the target's x and y at speed units per second, keeping its
 * own z, and runs in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MenuCamera : MonoBehaviour {

	public Transform target;
	public Transform _transform;
	public float speed = 1f;

	// Use this for initialization
	void Start () {
		Init ();
	}

	private void Init () {
		_transform = transform;
	}

	// Update is called once per frame
	void Update () {
		if (_transform == null || target == null) {
			Init ();
			return;
		}
		
		float delta = Time.smoothDeltaTime;
		// A zero smoothed delta would stall the move, so a fixed 0.01 is used instead.
		if (delta == 0) {
			delta = 0.01f;
		}
		Utils.MoveTransformToPoint (_transform, speed, Utils.position2D (target), delta);
	}
}
