/*
 * Moves an orthographic camera after the player while keeping its view inside externalFrame. Start
 * shrinks the view to fit that frame and clamps the position. After that, each Update either
 * searches for the player or, once one is found and delay has passed, calls Stalk. Stalk moves the
 * camera only when the player leaves the Frame dead zone.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public PlayerController player;
	public Transform _transform = null;
	public Transform _pTransform = null;
	public BoxCollider2D frame;
	public BoxCollider2D externalFrame;
	public Transform marker;
	
	public float speed = 1f;
	public float delay = 1f;
	
	public static CameraController instance;
	public Camera cameraMain;
	
	void Start () {
		cameraMain = camera;
		instance = this;
		
		FixCamSize();
		Transform().position = FixCamPosition(Transform().position);
	}
	
	/// <summary>
	/// Only ever shrinks, by the smaller of the height and width ratios: ortho size 5, aspect 2 and
	/// a 12x8 frame give 4/5 and 6/10, so 0.6 and size 3. The object's scale shrinks by the same
	/// factor.
	/// </summary>
	public void FixCamSize()
	{
		float currentHalfHeight = cameraMain.orthographicSize;
		float currentHalfWidth = cameraMain.orthographicSize * cameraMain.aspect;
		float targetHalfHeight = externalFrame.size.y/2f;
		float targetHalfWidth  = externalFrame.size.x/2f;
		
		
		float scalar = 1f;
		
		if(currentHalfHeight > targetHalfHeight)
			scalar = targetHalfHeight / currentHalfHeight;
		
		if(targetHalfWidth / currentHalfWidth < scalar)
			scalar = targetHalfWidth / currentHalfWidth;
		
		if(scalar < 1f)
		{
			cameraMain.orthographicSize = cameraMain.orthographicSize * scalar;
			transform.localScale = new Vector3(transform.localScale.x * scalar, transform.localScale.y * scalar, transform.localScale.z * scalar);
		}
	}
	
	public Vector3 FixCamPosition(Vector3 desiredPosition)
	{
		// The test uses the current position, not desiredPosition. When the view overshoots, that
		// axis is set to the frame half-size minus the view half-size, measured from the world
		// origin on the camera's side of the frame centre. For example, a frame 20 wide at 0, a
		// view half-width of 6 and the camera at x 5 give x 4.
		Vector3 externalD = externalFrame.transform.position - Transform().position;
		
		if(Mathf.Abs(externalD.x) + cameraMain.orthographicSize * cameraMain.aspect > externalFrame.size.x/2f)
		{
			desiredPosition.x = (externalFrame.size.x/2f - cameraMain.orthographicSize * cameraMain.aspect) * Mathf.Sign(-externalD.x);
		}
		
		if(Mathf.Abs(externalD.y) + cameraMain.orthographicSize > externalFrame.size.y/2f)
		{
			desiredPosition.y = (externalFrame.size.y/2f - cameraMain.orthographicSize) * Mathf.Sign(-externalD.y);
		}
		
		return desiredPosition;
	}
	
	public Vector2 MousePosition()
	{
		// Maps the mouse into world space only while the left button is held, otherwise it returns
		// zero. With camera x 0, half-width 10, screen width 1000 and mouse x 750, the result is
		// -10 + 0.75*20 = 5.
		if(Input.GetMouseButton(0))
			return new Vector2(
			                   Transform().position.x - cameraMain.orthographicSize*cameraMain.aspect			//left-bottom corner info camera coord
			                   + Input.mousePosition.x/Screen.width * cameraMain.orthographicSize*cameraMain.aspect * 2,		//offset from left-bottom corner
			                   Transform().position.y - cameraMain.orthographicSize 
			                   + Input.mousePosition.y/Screen.height * cameraMain.orthographicSize * 2
			                   );
		else
			return Vector2.zero;
	}
	
	public Transform Transform()
	{
		if(_transform == null)
		{
			_transform = transform;
		}
		
		return _transform;
	}
	
	public BoxCollider2D Frame()
	{
		if(frame == null)
		{
			frame = GetComponent<BoxCollider2D>();
		}
		
		return frame;
	}
	
	public Transform pTransform()
	{
		if(_pTransform == null)
		{
			_pTransform = player.transform;
		}
		
		return _pTransform;
	}
	
	void Update ()
	{
		// realtimeSinceStartup counts from application start, so FindPlayer also runs every frame
		// until delay seconds have passed.
		if(player != null && Time.realtimeSinceStartup > delay)
		{
			Stalk(Time.smoothDeltaTime);
		}else{
			FindPlayer();
		}
	}
	
	public void Stalk(float delta) 
	{
		Vector3 distance = pTransform().position - Transform().position,
		        externalD = externalFrame.transform.position - Transform().position;
		
		distance.z = 0;
		
		Vector3 step = Vector3.zero;
		
		// An axis moves only when the player is more than half the dead-zone size away. It moves
		// by at most speed*delta, and the step is zeroed if it would push the view across
		// externalFrame.
		if(Mathf.Abs(distance.x) > Frame().size.x/2f)
		{		  
			if(Mathf.Abs(distance.x) > speed * delta)
				step.x = speed * delta * Mathf.Sign(distance.x);
			else
				step.x = distance.x;
			
			if(Mathf.Abs(externalD.x - step.x) + cameraMain.orthographicSize*cameraMain.aspect > externalFrame.size.x/2f)
			{
				step.x = 0;
			}
		}
		
		if(Mathf.Abs(distance.y) > Frame().size.y/2f)
		{
			if(Mathf.Abs(distance.y) > speed * delta)
				step.y = speed * delta * Mathf.Sign(distance.y);
			else
				step.y = distance.y;
			
			if(Mathf.Abs(externalD.y - step.y) + cameraMain.orthographicSize > externalFrame.size.y/2f)
			{
				step.y = 0;
			}
		}
		
		if(step.magnitude > 0)
		{
			// Caps diagonal steps: 0.02 on both axes is about 0.028 long and is scaled back to
			// 0.02.
			if(step.magnitude > speed * delta)
			{
				step = step.normalized * speed * delta;
			}
			
			Transform().position += step;
		}
	}
	
	public void FindPlayer()
	{
		player = (PlayerController)FindObjectOfType(typeof(PlayerController));
	}
}
