/*
 * Fills its BoxCollider2D area with copies of the hexagon prefab, in the editor or at runtime,
 * starting at the object's origin and running right and down. Setting isNeedToRedraw makes the
 * next Update call Redraw once. The cells read their drawing, sound and timing settings from this
 * component.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent (typeof(BoxCollider2D))]
public class FieldController : MonoBehaviour {

	public  float  hexSize = 1;
	public  float  shiftY = -1;
	public  bool   showIcon = true;
	public  bool   showScales = true;
	public  StackObject stack;

	public  BoxCollider2D boxCollider;

	public  bool isNeedToRedraw;
	
	public  GameObject hexagon;
	
	public  Sprite [] cracks;
	public  string[] icons;
	public  Color colorNoWay,
	              colorWay;
	
	public  AudioClip [] trySounds;

	public  float blinkLength = 1,
	blinkPower = 0.9f,

	backLightLength = 0.1f,
	backLightPower = 0.3f,

	frontLightPower = 0.6f,


	gizmoIceHpShift = -1,
	gizmoIceHpSize = 0.1f;

	public float doubleClickTimeout = 0.3f;
	public float longTapTimeout = 0.3f;

	public float CracksLayerZ = -1;

	// Use this for initialization
	void Start () {
		boxCollider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isNeedToRedraw)
		{
			Redraw();
			isNeedToRedraw = false;
		}

		if(Application.isEditor && boxCollider != null)
		{
			// Keeps the collider's top-left corner on the object's origin, matching the grid that
			// Redraw grows right and down.
			boxCollider.center = new Vector2(boxCollider.size.x/2f, boxCollider.size.y/-2f);
		}
	}
	
	public void RemoveChildren()
	{
		// Always destroys child 0, because DestroyImmediate shifts the remaining children down;
		// the count is taken before the loop.
		for (int i = 0, l = transform.childCount; i < l; i++)
			DestroyImmediate(transform.GetChild(0).gameObject);
	}
	
	public void Redraw()
	{
		if(hexagon == null)
			return;
		
		float x = 0,
		      y = 0;
		
		Vector2 size = boxCollider.size;
		
		print(size);
		
		int i = 0,
		    j = 0;
		
		RemoveChildren();
		
		// Spacing for flat-topped hexes: columns sit 1.5 hexSize apart and rows about 1.73 hexSize
		// apart, and odd columns are half a row higher.
		Vector2 hexSideVector = new Vector2(Mathf.Cos(Mathf.PI/3f), Mathf.Sin(Mathf.PI/3f)*transform.localScale.y) * hexSize;
		
		// Both loops run at least once, so even a zero-size area gets one cell. A width of 3 with
		// hexSize 1 gives columns at x 0 and 1.5.
		do{
			y = 0;
			j = 0;
			
			if(i % 2 > 0)
				y += hexSideVector.y;
			
			do{
				GameObject obj = Instantiate(hexagon, new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z + shiftY), Quaternion.identity) as GameObject;
				
				obj.name = "" + i + ":" + j;
				
				obj.transform.parent = transform;
				
				HexagonController hc = obj.GetComponent<HexagonController>();
				
				hc.size = hexSize;
				
				y -= 2f * hexSideVector.y;
				
				j++;
			}while(y > -size.y);
			
			x+= 3f * hexSideVector.x;
			
			i++;
		}while(x < size.x);
	}
}
