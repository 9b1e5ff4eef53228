using UnityEngine;

public class Utils : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A PlayerPrefs.SetInt, but boolean style
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="value">If set to <c>true</c> value.</param>
	public static void PlayerPrefsSetBool (string id, bool value) {
		// Logs every write.
		print ("Setting " + id + ": " + value);
		PlayerPrefs.SetInt (id, value ? 1 : 0);
	}

	/// <summary>
	/// A PlayerPrefs.GetInt, but boolean style
	/// </summary>
	/// <returns><c>true</c>, if the value against is true, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="def">If set to <c>true</c> def.</param>
	public static bool PlayerPrefsGetBool (string id, bool def) {
		print ("Getting " + id + ": ");
		if (PlayerPrefs.HasKey (id)) {
			int value = PlayerPrefs.GetInt (id);
			print (value > 0);
			// Any positive stored value reads as true; zero and negatives read as false.
			return value > 0;
		} else {
			print ("No such id");
			return def;
		}
	}
	
	/// <summary>
	/// Calculating a vector between objects
	/// </summary>
	/// <returns>The difference between two objects</returns>
	/// <param name="obj">Base object</param>
	/// <param name="other">Second object</param>
	public static Vector2 diff2D (Transform obj, Transform other) {
		return new Vector2 (other.position.x - obj.position.x, other.position.y - obj.position.y);
	}

	/// <summary>
	/// Moves to specifyed point by it's speed
	/// </summary>
	/// <returns>The transform to point.</returns>
	/// <param name="obj">Moving object</param>
	/// <param name="speed">Speed of moving</param>
	/// <param name="point">Destination of moving</param>
	/// <param name="delta">Delta for frame-independence</param>
	public static Vector3 MoveTransformToPoint (Transform obj, float speed, Vector2 point, float delta) {
		Vector2 vector = point - position2D (obj);
		if (vector.magnitude > 0.0f) {
			// Snaps onto the point when the step would pass it, so it never overshoots.
			if (vector.magnitude > (speed * delta)) {
				vector = vector.normalized * speed * delta;
				obj.Translate (vector, Space.World);
			} else {
				obj.position = new Vector3 (point.x, point.y, obj.position.z);
			}
		}

		// Returns the step taken this frame, or the untouched offset when snapped.
		return vector;
	}

	/// <summary>
	/// Angles between two numbers
	/// </summary>
	/// <returns>The diff.</returns>
	/// <param name="one">First number</param>
	/// <param name="two">Second number</param>
	public static float angleDiff (float one, float two) {
		// Maps the difference to -180..180; e.g. 350 and 10 give -20, the shorter way round.
		float angle = (one - two) % 360f;
		if (angle < 0) {
			angle += 360f;
		}
		if (angle > 180f) {
			return -(360 - angle);
		}
		return angle;
	}

	/// <summary>
	/// Gets the 2D position.
	/// </summary>
	/// <returns>The 2 d.</returns>
	/// <param name="obj">Object</param>
	public static Vector2 position2D (Transform obj) {
		return new Vector2 (obj.position.x, obj.position.y);
	}

	/// <summary>
	/// Changes angle smoothly for the player
	/// </summary>
	/// <returns>The transform angle.</returns>
	/// <param name="obj">Object which is changing</param>
	/// <param name="desiredAngle">Desired angle, which needs to be</param>
	/// <param name="angularSpeed">Speed of changing angle</param>
	/// <param name="delta">Time delta for smooth</param>
	public static float MoveTransformAngle (Transform obj, float desiredAngle, float angularSpeed, float delta) {
		float angle = angleDiff (desiredAngle, obj.eulerAngles.z);
		if (Mathf.Abs (angle) > 0f) {
			if (Mathf.Abs (angle) > (angularSpeed * delta)) {
				// Limits the turn to angularSpeed times delta, keeping the sign.
				angle = angularSpeed * delta * Mathf.Sign (angle);
			}
			obj.Rotate (0f, 0f, angle);
		}
		return angle;
	}

	/// <summary>
	/// Calculates angle to the point from (0;0), mathematic based
	/// </summary>
	/// <returns>The to.</returns>
	/// <param name="point">Point.</param>
	public static float angleTo (Vector2 point) {
		// Measured counter-clockwise from +x in 0..360; e.g. (0, -1) gives 270.
		return (Mathf.Rad2Deg * Mathf.Atan2 (point.y, point.x) + 360F) % 360F;
	}
}
