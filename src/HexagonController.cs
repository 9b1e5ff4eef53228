/*
 * A single hex cell. Start gives its polygon collider a hexagon of radius size and finds the
 * parent FieldController, whose settings most methods read. Ice cells lose hp to random damage on
 * Try and Step and show a matching crack sprite. LateUpdate fades the highlight colours, and taps
 * go to PlayerController.instance as a try or an action request.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent (typeof(SpriteRenderer)), RequireComponent (typeof(PolygonCollider2D))]
public class HexagonController : MonoBehaviour {

	public  PolygonCollider2D hexCollider;
	
	private Vector2[] points;
	public  float	  size = 1;
	
	/// <summary>
	/// hp runs from 100 down to 0. SetDamage clamps it at 0, and SetSprite draws no crack at 100 or
	/// above.
	/// </summary>
	public int hp = 100;							//стадия разрушения
	
	public int damageTryChance = 50, 				//вер. разрушения ячейки после попытки пойти
	           damageStepChance = 50, 				//... после того как на неё наступили
	           damageTry = 5,						//разрушение при попытке пойти
	           damageStep = 40,						//при наступлении на ячейку
	           randTry = 3,							//случайный бонус к разрушению
	           randStep = 30;
	
	/// <summary>
	/// Its int value indexes field.icons, so the icon order must follow this enum.
	/// </summary>
	public FloorType floorType;
	public PoiType []poiType;
	public FieldController field;
	
	/// <summary>
	/// Zero means no fade is running; otherwise each holds the realtimeSinceStartup time at which
	/// its fade began.
	/// </summary>
	public float backLightTime,
	             blinkTime;
	public bool  frontLight;
	public float actionTime;

	public bool mouseDown;
	
	public enum FloorType{
		Ice,
		Ground,
		Obstacle,
		Water
	}
	
	public enum PoiType{
		Start,
		Finish,
		NoWay,
		HiddenObject
	}
	
	// Use this for initialization
	void Start () {
		hexCollider = GetComponent<PolygonCollider2D>();
		
		points = new Vector2[6];
		
		SetSize();
		
		field = transform.parent.GetComponent<FieldController>();
	}
	
	void OnDrawGizmos()
	{
		if(field.showIcon || field.showScales)
		{
			Vector3 pos = transform.position;
			
			if(field.showIcon)
			{
				Gizmos.DrawIcon (
							 pos,
				                 field.icons[(int)floorType] + ".png", true);
					
				foreach(PoiType poi in poiType)
				{
					if(poi == PoiType.Start)
					{
						// Each extra point-of-interest icon moves 0.1 closer on z, so stacked
						// icons stay visible.
						pos.z -= 0.1f;
						Gizmos.DrawIcon (
						                 pos,
						                 "start.png", true);
					}
					if(poi == PoiType.Finish)
					{
						pos.z -= 0.1f;
						Gizmos.DrawIcon (
						                 pos,
						                 "finish.png", true);
					}
					
					if(poi == PoiType.HiddenObject)
					{
						pos.z -= 0.1f;
						Gizmos.DrawIcon (
						                 pos,
						                 "hidden.png", true);
					}
					
					if(poi == PoiType.NoWay)
					{
						pos.z -= 0.1f;
						Gizmos.DrawIcon (
						                 pos,
						                 "noway.png", true);
					}
				}
			}
			
			if(floorType == FloorType.Ice && field.showScales)
			{
				pos.z -= 1f;

				float lineLength = 0.5f;
				
				Gizmos.color = Color.green;
				// Bars are half a unit wide per 50 points: hp 100 gives a green bar 1 unit wide,
				// and the red bar shows damageStepChance the same way.
				Gizmos.DrawCube(pos + new Vector3(0, field.gizmoIceHpShift, 0),  new Vector3(lineLength*hp/50f, field.gizmoIceHpSize, field.gizmoIceHpSize ));
				
				Gizmos.color = Color.red;
				Gizmos.DrawCube(pos + new Vector3(0, -field.gizmoIceHpShift, 0), new Vector3(lineLength*damageStepChance/50f, field.gizmoIceHpSize, field.gizmoIceHpSize ));
			}
		}
	}
	
	public void SetSize()
	{
		for(int i = 0; i<points.Length; i++)
		{
			// Vertices at 0, 60 … 300 degrees give a flat-topped hexagon with left and right
			// corners, matching the column spacing of FieldController.Redraw.
			float angle = i * 60 * Mathf.Deg2Rad;

			points[i] = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * size;
		}
		
		hexCollider.SetPath(0, points);
	}
	
	void LateUpdate()
	{
		// A running blink takes over; the backlight fades only when no blink is active.
		if(Blink() == false)
			BackLight();
	}
	
	public void BlinkColor(Color color)
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.color = new Color(color.r, color.g, color.b, 0);
		
		blinkTime = Time.realtimeSinceStartup;
	}
	
	public void HighLightColor(Color color, bool frontLight)
	{
		this.frontLight = frontLight;
		
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.color = color;
		
		backLightTime = Time.realtimeSinceStartup;
	}
	
	public bool BackLight()
	{
		if(backLightTime != 0)
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			
			if(backLightTime + field.backLightLength < Time.realtimeSinceStartup)
			{
				backLightTime = 0;
				frontLight = false;
				sr.color = Color.clear;
				return false;
			}
			
			// Alpha falls from power to zero along a quarter cosine. With length 0.1 and back
			// power 0.3, 0.05 s in gives 0.3 * 0.707 ≈ 0.21.
			float power = (frontLight)?field.frontLightPower:field.backLightPower;
			
			float alpha = power * BackLightFunction(field.backLightLength, Time.realtimeSinceStartup - backLightTime);
			if(sr != null)
				sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
			
			return true;
		}
		return false;
	}
	
	public bool Blink()
	{
		if(blinkTime != 0)
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			
			if(blinkTime + field.blinkLength < Time.realtimeSinceStartup)
			{
				blinkTime = 0;
				sr.color = Color.clear;
				return false;
			}
			
			if(sr != null)
				sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, field.blinkPower * BlinkFunction(field.blinkLength, Time.realtimeSinceStartup - blinkTime));
			
			return true;
		}
		return false;
	}
	
	public float BlinkFunction(float max, float current)
	{
		return Mathf.Sin(current*Mathf.PI/max);
	}
	
	public float BackLightFunction(float max, float current)
	{
		return Mathf.Cos(current*Mathf.PI/max/2);
	}
	
	public void SetDamage(int chance, int damage, int rand)
	{
		print("Setting damage: chance " + chance + ", damage " + damage + ", rand " + rand);
		
		int randomChance = Random.Range(0, 100);
		print("Range: " + randomChance);
		
		// Random.Range(0, 100) yields 0 to 99. A chance of 50 therefore hits 51 times in 100, 100
		// always hits, and 0 never does.
		bool hit = (chance >= randomChance) && (chance > 0);
		
		if(hit == false)
		{
			print("No damage given.");
			return;
		}
		
		// Adds an offset within ±rand, truncated: a step's 40 with rand 30 lands between 10 and
		// 70.
		damage = damage + (int)(-rand + 2*Random.value*rand);
		if(damage < 0)
			damage = 0;
		
		print("Setted damage: " + damage);
		
		hp = hp - damage;
		
		if(hp < 0)
			hp = 0;
		
		SetSprite();
	}
	
	public void SetSprite()
	{
		if(hp < 0)
			hp = 0;
		
		if(hp >= 100 || field.cracks.Length < 1)
			return;
		
		// The integer division comes first. Four crack sprites give 99/4 - 2 = 22, so hp 60 picks
		// index 1, and hp 0 gives 4, which is clamped to 3.
		float shift = 99/field.cracks.Length - 2;
		
		int spriteIndex = (int)((100 - hp)/shift);
		
		if(spriteIndex >= field.cracks.Length)
		{
			spriteIndex = field.cracks.Length - 1;
		}
		
		if(spriteIndex < 0)
		{
			spriteIndex = 0;
		}
		
		SpriteRenderer crack = CrackSprite();
		
		crack.sprite = field.cracks[spriteIndex];
	}
	
	public SpriteRenderer CrackSprite()
	{
		if(transform.childCount > 0)
		{
			// The cell's own renderer is skipped because its parent is the field, so only a crack
			// child matches.
			SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer crack in srs)
			{
				if(crack.transform.parent == transform)
				{
					return crack;
				}
			}
		}
		
		GameObject crackCont = new GameObject();
		crackCont.transform.parent = transform;
		crackCont.transform.position = new Vector3(transform.position.x, transform.position.y, field.CracksLayerZ);
		crackCont.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
		SpriteRenderer sr = crackCont.AddComponent<SpriteRenderer>();
		return sr;
	}
	
	public void Try()
	{
		GA.API.Design.NewEvent("CellTry", TryDamageChance(), transform.position);
		
		if(floorType == FloorType.Ice) 
		{
			print("Set damage for try.");
			SetDamage(TryDamageChance(), damageTry, randTry);
		}
	}
	
	public int TryDamageChance()
	{
		if(damageStepChance < 1)
			return 0;
		
		// The chance is twice hp, capped at 100: hp 30 gives 60, and hp 50 or more gives 100. It
		// is 0 when damageStepChance is below 1.
		int chance = hp * 2;
		
		if(chance > 100)
			return 100;
		
		return chance;
	}
	
	public void Step()
	{
		GA.API.Design.NewEvent("CellStep", hp, transform.position);
		
		if(floorType == FloorType.Ice) 
		{
			print("Set damage for step.");
			SetDamage(damageStepChance, damageStep, randStep);	

			//sound
			float shift = field.trySounds.Length > 0 ? 100/field.trySounds.Length : 0;
			AudioClip sound = null;
			for(int i=0;i<field.trySounds.Length;i++)
			{
				if(damageStepChance >= (shift * i) )
				{
					sound = field.trySounds[i];
				}
			}

			if(sound != null)
			{
				print(sound);
				if(Utils.PlayerPrefsGetBool("enable_sound", true)) 
				{
					AudioSource.PlayClipAtPoint(sound, Camera.main.transform.position);
				}
			}
			//sound

			//vibration
			if(damageStepChance > 0 && Utils.PlayerPrefsGetBool("enable_vibration", true)) 
				Vibrate.VibratePlain(10*damageStepChance);
			//vibration
		}
	}
	
	public bool CanTry()
	{
		return hp > 0 && floorType == FloorType.Ice && HasWay();
	}

	public bool HasWay()
	{
		bool has = true;

		foreach(PoiType poi in poiType)
		{
			if(poi == PoiType.NoWay)
			{
				has = false;
				break;
			}
		}

		return has;
	}

	public bool CanStep()
	{
		if(HasWay () == false)
		{
			return false;
		}

		// Ground is always walkable, ice only while hp is above 0, and obstacles and water never
		// are; a NoWay mark blocks every kind.
		return floorType == FloorType.Ground || (floorType == FloorType.Ice && hp > 0);
	}

	public bool IsCellNear (Vector2 point)
	{
		
		Vector2 distance = point - Utils.position2D(transform);
		
		// The distance must be strictly between size and 2.5 size. With unscaled rows, neighbours
		// are about 1.73 size away and pass, while the next ring at 3 or 3.46 size does not.
		if(distance.magnitude > size && distance.magnitude < size * 2.5)
		{
			return true;
		}
		
		return false;		
	}

	void OnMouseDown()
	{
		mouseDown = true;
		actionTime = Time.realtimeSinceStartup;
	}

	void OnMouseUpAsButton()
	{
		if(PlayerController.instance == null)
			return;
		// A long press on a cell the hero could step to makes him try it with his sword.
		bool longTap = mouseDown && Time.realtimeSinceStartup - actionTime > field.longTapTimeout;
		mouseDown = false;
		// Anything that is not a valid long tap, including a short tap, goes to ActionRequest.
		if(longTap && CanTry() && PlayerController.instance.IsReadyForAction() && PlayerController.instance.IsCellReachable(this))
			PlayerController.instance.SetTrying(this);
		else
			PlayerController.instance.ActionRequest(this);
	}
}
