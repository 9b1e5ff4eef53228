using UnityEngine;
using System.Collections;

/// <summary>
/// Main hero of the game!
/// </summary>

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Setting this starts the walk: MoveToCell always heads toward it.
	/// </summary>
	public HexagonController cell; // Cell, which player is currently on
	public float speed; // Moving speed
	public float angularSpeed = 60f; // How fast player turns
	public float doubleClickTimeout = 0.3f;
	public float longTapTimeout = 0.3f;

	public HexagonController mouseDownCell;
	public HexagonController mouseUpCell;

	public HexagonController actionCell;
	public HexagonController cellToTry;
	public HexagonController cellToStep;
	public float actionTime;
	public bool die;
	public Animator animator;

	public AudioSource stepsSound;

	// Use this for initialization
	public static PlayerController instance = null;
	void Start () {
		instance = this;
		animator = GetComponent <Animator> ();
	}

	/// <summary>
	/// Starts or stops the steps sound sound.
	/// </summary>
	/// <param name="play">If set to <c>true</c> play.</param>
	public void StepSound (bool play) {
		if (stepsSound != null) {
			if (stepsSound.isPlaying != play) {
				if (play) {
					stepsSound.Play ();
				} else {
					stepsSound.Stop ();
				}
			}
		}
	}

	/// <summary>
	/// Trying take damage, included or no action was done yet
	/// </summary>
	/// <returns><c>true</c> if this instance is ready for an action; otherwise, <c>false</c>.</returns>
	public bool IsReadyForAction () {
		if (cell != null) {
			float distance = ((Vector2) transform.position - Utils.position2D (cell.transform)).magnitude;
			// Ready only when standing on the cell centre, with no pending try or step, and alive.
			return (distance < 0.05f) && cellToTry == null && cellToStep == null && !die;
		}
		return false;
	}

	/// <summary>
	/// Next frame
	/// </summary>
	void Update () {

		// Player has a position, ok
		if (cell != null) {

			MoveToCell ();
			if (cellToStep != null) {
				CheckStep ();
			}

		} else {

			// Player has not any place to stand - need to select
			SelectSpawnCell ();

		}
		// if player still on the ground after all manuvers
		if (cell.hp <= 0 && !LevelController.Instance ().gameOverFall) {
			LevelController.Instance ().OnFall ();
		}

	}

	/// <summary>
	/// Determines is player reached desired cell
	/// </summary>
	public void CheckStep () {
		// Arrival counts within a quarter of the cell size, well before the hero fully stops.
		if (Utils.diff2D (transform, cell.transform).magnitude < (cell.size / 4f)) {
			// Reached!
			cellToStep = null;
			// The level sees the step before the cell takes it, so the luck check uses hp before
			// damage.
			LevelController.Instance ().OnCellStep (cell);
			cell.Step ();
			StepSound (false);
		} else {
			// Sound is on by default when the setting has never been saved.
			if (Utils.PlayerPrefsGetBool ("enable_sound", true)) {
				StepSound (true);
			} else {
				StepSound (false);
			}
		}
	}

	/// <summary>
	/// If there is some empty cell - player can try it with sword, when reaches
	/// </summary>
	public void TryCell () {
		if (cellToTry == null) {
			return;
		}
		// Prepare level for trying cell
		LevelController.Instance ().OnCellTry (cellToTry);
		// Clear cell whith we won't have any troubles
		HexagonController cell = cellToTry;
		// Now try it!
		cellToTry = null;
		if (animator != null) {
			animator.SetBool ("Trying", false);
		}
		cell.Try ();
	}

	/// <summary>
	/// Now player can try to steal cell!
	/// </summary>
	/// <param name="cell">Cell.</param>
	public void SetTrying (HexagonController cell) {
		// The hero cannot probe the cell it stands on.
		if (cell == this.cell) {
			return;
		}
		cellToTry = cell;
		if (animator != null) {
			Vector2 diff = Utils.diff2D (transform, cell.transform);
			animator.SetFloat ("Turning", Utils.angleTo (diff));
			animator.SetBool ("Trying", true);
		}
	}

	/// <summary>
	/// Single click
	/// </summary>
	/// <param name="cell">Cell, where clicked.</param>
	public void RequestStep (HexagonController cell) {
		actionCell = null;
		mouseDownCell = null;
		// Checks nearness to the hero's current position, not the centre of its cell.
		if (cell.CanStep () && cell.IsCellNear (transform.position)) {
			this.cell = cell;
			cellToStep = cell;
		}
	}

	public bool IsCellReachable (HexagonController cell) {
		// Uses the centre of the current cell, so a hero still walking is judged from its
		// destination.
		return cell.IsCellNear (Utils.position2D (this.cell.transform)) && cell.CanStep ();
	}

	/// <summary>
	/// Player will go to selected cell, if it's reachable
	/// </summary>
	/// <param name="actionCell">Action cell.</param>
	public void Step (HexagonController actionCell) {
		print ("Step");
		if (IsCellReachable (actionCell)) {
			cell = actionCell;
			cellToStep = cell;
		} else {
			// Cell unavailable OR there are some problems
			cell.BlinkColor (cell.field.colorNoWay);
		}
	}

	/// <summary>
	/// Cell you want to go or interact with
	/// If comes null, you wanted to find any point near
	/// </summary>
	public void ActionRequest (HexagonController actionCell) {
		// Player is walking and you touching something, it's not appropriate
		if (actionCell == null || !IsReadyForAction ()) {
			// A null target or a busy hero shows the possible moves instead of acting.
			BlinkNearestCells ();
			return;
		}
		if (IsCellReachable (actionCell)) {
			// Player can reach destination
			Step (actionCell);
		} else {
			// Cell unavailable OR there are some problems
			actionCell.BlinkColor (actionCell.field.colorNoWay);
			BlinkNearestCells ();
		}
	}

	/// <summary>
	/// Make available cells glow
	/// </summary>
	public void BlinkNearestCells () {
		ArrayList cells = NearestCells ();
		foreach (HexagonController cell in cells) {
			if (cell.CanStep ()) {
				cell.BlinkColor (cell.field.colorWay);
			}
		}
	}

	/// <summary>
	/// Finds the cells near the player
	/// </summary>
	/// <returns>Array of cells near the player</returns>
	public ArrayList NearestCells () {
		// Scans every cell in the scene on each call.
		HexagonController[] cells = (HexagonController[]) FindObjectsOfType (typeof (HexagonController));
		ArrayList retCells = new ArrayList ();
		foreach (HexagonController cell in cells) {
			if (cell.IsCellNear (Utils.position2D (transform))) {
				retCells.Add (cell);
			}
		}
		return retCells;
	}

	/// <summary>
	/// Moving to current cell with moving animations
	/// </summary>
	public void MoveToCell () {
		Vector2 diff = Utils.diff2D (transform, cell.transform);
		if (diff.magnitude > 0.05f) {
			if (animator != null) {
				animator.SetBool ("Walking", true);
			}
			float angleDelta = Utils.MoveTransformAngle (transform, Utils.angleTo (diff), angularSpeed, Time.smoothDeltaTime);
			// Moves only when nearly facing the target, so the hero turns in place first.
			if (Mathf.Abs (angleDelta) < (angularSpeed * Time.deltaTime / 2f)) {
				Utils.MoveTransformToPoint (transform, speed, Utils.position2D (cell.transform), Time.smoothDeltaTime);
				if (animator != null) {
					animator.SetFloat ("Turning", 0f);
				}
			} else if (animator != null) {
				animator.SetFloat ("Turning", angleDelta);
			}
		} else if (animator != null) {
			animator.SetBool ("Walking", false);
		}
	}

	/// <summary>
	/// When game begins - the player needs to stand somewhere
	/// </summary>
	public void SelectSpawnCell () {
		HexagonController[] cells = (HexagonController[])FindObjectsOfType (typeof (HexagonController));
		HexagonController spawnCell = null;
		float currentDistance = Mathf.Infinity;
		foreach (HexagonController cell in cells) {
			// The first cell marked as spawn wins and ends the search; until one is found the
			// nearest cell is kept.
			if (cell.poiType.Length > 0) {
				bool find = false;
				foreach (HexagonController.PoiType poi in cell.poiType) {
					if (poi == HexagonController.PoiType.Start) {
						// This is our new spawn point!
						spawnCell = cell;
						find = true;
						break;
					}
				}
				// We found it
				if (find) {
					break;
				}
			}
			// Otherwise keep the nearest cell
			if (spawnCell != null) {
				Vector2 length = Utils.diff2D (transform, cell.transform);
				// Skips cells no closer than the best so far.
				if (length.magnitude >= currentDistance) {
					continue;
				}
			}
			spawnCell = cell;
			currentDistance = Utils.diff2D (cell.transform, transform).magnitude;
		}
		if (spawnCell != null) {
			this.cell = spawnCell;
		}
	}
}
