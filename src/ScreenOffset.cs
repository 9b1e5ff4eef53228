/*
 * Pins this object to a corner of an orthographic view every frame, in edit mode too, offset from
 * its parent's position by half-height, half-width and the shifts.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenOffset : MonoBehaviour {

	public SpriteRenderer sr;
	public Camera cameraMain;
	public H_Align hAlign;
	public V_Align vAlign;
	public float xShift;
	public float yShift;

	private void Start () {
		Init ();
		FixPosition ();
	}

	private void Init () {
		if (cameraMain == null) {
			cameraMain = (Camera)FindObjectOfType (typeof(Camera));
		}
		if (sr == null) {
			sr = GetComponentInChildren <SpriteRenderer> ();
		}
	}

	private void FixPosition () {
		// Until both are found, Init retries and placement waits a frame; the sprite renderer is
		// only checked here, never used in the maths.
		if (sr == null || cameraMain == null) {
			Init ();
			return;
		}
		float height = cameraMain.orthographicSize;
		// For example, size 5 and aspect 1.6 give height 5 and width 8, so Bottom-Left lands at
		// parent minus (8, 5).
		float width = height * cameraMain.aspect;

		if (vAlign == V_Align.Bottom) {
			height *= -1;
		}

		if (hAlign == H_Align.Left) {
			width *= -1;
		}

		Vector3 pos = transform.position;
		// The parent's position serves as the view centre, so a parent is required.
		Vector3 cameraPos = transform.parent.position;
		transform.position = new Vector3 (cameraPos.x + width + xShift, cameraPos.y + height + yShift, pos.z);
	}

	private void Update () {
		FixPosition ();	
	}

	public enum H_Align {
		Left,
		Right
	};

	public enum V_Align {
		Top,
		Bottom
	}
}
