using UnityEngine;

public class LookAt : MonoBehaviour {
	
	public Transform target;
	public Transform _transform;
	
	public float angularSpeed;
	
	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(_transform != null && target != null)
		{
			Vector2 diff = Utils.diff2D (_transform, target);
			float destinationAngle = Utils.angleTo(diff);
			
			Utils.MoveTransformAngle(_transform, destinationAngle, angularSpeed, Time.smoothDeltaTime);
		}
	}
}
