using UnityEngine;
using System.Collections;

/// <summary>
/// Manager of whole levels
/// </summary>
public class LevelController : MonoBehaviour {

	// Order of playing
	public static string[] levels = new string[]{
		"Map001",
		"Map002",
		"Map004",
		"Map003",
		"Map005",
		"Map006",
		"Map007",
		"Map008",
		"Map009",
		"Map010",
		"Map011",
		"Map000"
	};
	
	/// <summary>
	/// Gets level name by index
	/// </summary>
	/// <returns>Level</returns>
	/// <param name="index">Index in array (see levels var)</param>
	public static string GetLevelIdByIndex (int index) {
		// Out-of-range indexes give an empty string rather than throwing, so callers must treat
		// empty as "no such level".
		if (index >= 0 && index < levels.Length) {
			return levels[index];
		}
		return string.Empty;
	}

	/// <summary>
	/// Calculates next level after current
	/// </summary>
	/// <returns>Next level name</returns>
	/// <param name="currentId">Current level</param>
	public static string NextLevel (string currentId) {
		// The scan uses the order of the levels array, not the numbers in the names, so "Map004"
		// comes before "Map003".
		for (int i = 0; i < levels.Length; i++) {
			if (levels[i].Equals (currentId) && (i + 1) < levels.Length) {
				return levels[i + 1];
			}
		}
		// Returned both for the last level and for an id not in the array.
		return string.Empty;
	}

	/// <summary>
	/// Previous for the current level
	/// </summary>
	/// <returns>The level</returns>
	/// <param name="currentId">Current identifier.</param>
	public static string PrevLevel (string currentId) {
		for (int i = 0; i < levels.Length; i++) {
			if (levels [i].Equals (currentId) && (i - 1) >= 0) {
				return levels [i - 1];
			}
		}
		// Returned for the first level and for unknown ids, so the first level's predecessor is an
		// empty id.
		return string.Empty;
	}

	/// <summary>
	/// Restart this instance.
	/// </summary>
	public static void Restart () {
		LevelController me = Instance ();
		if (me != null) {
			// Reloads by scene name, so id must equal the scene name, which Start sets from the
			// loaded level.
			Application.LoadLevel (instance.id);
		}
	}

	/// <summary>
	/// Returns current instance of level
	/// </summary>
	/// <returns><c>LevelController</c></returns>
	public static LevelController Instance () {
		// Falls back to a scene search when Start has not run yet or the cached object was
		// destroyed; may still return null.
		if (instance == null) {
			instance = (LevelController)FindObjectOfType (typeof(LevelController));
		}
		return instance;
	}

	/// <summary>
	/// Saved keys are these prefixes plus the level id, so renaming a prefix loses every stored
	/// result.
	/// </summary>
	private const string PREFIX_COMPLETED = "level_completed:";
	private const string PREFIX_MEDAL = "medal_achieved:";

	private const string MEDAL_BRAIN = "medal_brain";		// Point for completing lvl with great probability
	private const string MEDAL_LUCK = "medal_luck";			// Point for completing lvl with lowprobability
	private const string MEDAL_SEARCH = "medal_search";		// Point for finding all hidden objects
	private const string MEDAL_STEPS = "medal_steps";		// Point for finishing in less steps count

	public string id;
	/// <summary>
	/// Each entry is a separate medal, keyed by its index; with 10, 15, 20, finishing in 12 steps
	/// earns indexes 1 and 2.
	/// </summary>
	public int[] steps = new int[] { 10, 15, 20 };			// Array of steps, indicated as good result
	public int limitTryes = 10;								// Limit of tryes, when player fails
	public int currentSteps = 0;							// Current count of steps
	public int currentTryes = 0;							// Current count of tryes
	/// <summary>
	/// Product of survival chances of risky steps taken; starts at 1 and only shrinks.
	/// </summary>
	public float currentChance = 1f;						// Probability of level success
	public float luckyChance = 0.5f;						// Not to get medal for lucky, if getting bigger
	public float brainChance = 0.75f;						// Not to get medal for smartass, if getting smaller
	private ArrayList hiddenObjectCells = new ArrayList ();	// Point to find hidden object in level
	public int hiddenObjectPoints = 0;						// How many secret points are on the level
	public bool gameOverFall;								// Player has fallen
	public static LevelController instance;
	public GuiScreen gameOverScreenFall;					// Gui reaction
	public GuiScreen gameOverScreenTouches;					// Gui reaction
	public GuiScreen gameWinScreen;							// Gui reaction

	private void Start () {
		id = Application.loadedLevelName;
		instance = this;
	}
	
	/// <summary>
	/// Call when player tried cell
	/// counts tries on risky cells while player is not on the ground
	/// </summary>
	/// <param name="cell">Cell</param>
	public void OnCellTry (HexagonController cell) {
		// Only probes of ice cells count, and only while the hero stands off solid ground;
		// standing on ground resets the counter in OnCellStep.
		if (cell.floorType == HexagonController.FloorType.Ice && PlayerController.instance.cell.floorType != HexagonController.FloorType.Ground) {
			if (cell.damageStepChance > 0) {
				currentTryes++;
			}
			// Checked on every try, so the screen is shown once and later tries leave it open.
			if (currentTryes >= limitTryes) {
				if (gameOverScreenTouches != null && !gameOverScreenTouches.show) {
					gameOverScreenTouches.Toggle ();
				}
			}
		}
	}

	/// <summary>
	/// Falling handling
	/// </summary>
	public void OnFall () {
		gameOverFall = true;
		PlayerController.instance.die = true;
		if (PlayerController.instance.animator != null) {
			PlayerController.instance.animator.SetBool("Fall", true);
		}
		// The delay lets the fall animation play before the game-over screen covers it.
		Invoke("ShowGameOver", 3f);
	}

	/// <summary>
	/// So player can see the green dude dying
	/// </summary>
	public void ShowGameOver () {
		if (gameOverScreenFall != null && !gameOverScreenFall.show) {
			gameOverScreenFall.Toggle ();
		}
	}

	/// <summary>
	/// Call when player stepped on cell
	/// </summary>
	/// <param name="cell">Cell</param>
	public void OnCellStep (HexagonController cell) {
		if (cell.floorType == HexagonController.FloorType.Ice) {
			currentSteps++;
			// calculates luck
			if (cell.hp <= cell.damageStep) {
				print (currentChance);
				print (cell.damageStepChance);
				print (100 - cell.damageStepChance);
				// Dividing by 100f keeps the factor a float even if damageStepChance is an
				// integer.
				currentChance *= (100 - cell.damageStepChance) / 100f;
			}
		} else if (cell.floorType == HexagonController.FloorType.Ground) {
			currentTryes = 0;
		}
		foreach (HexagonController.PoiType poi in cell.poiType) {
			switch (poi) {
				case HexagonController.PoiType.HiddenObject:
					// add new secret to find
					if (!hiddenObjectCells.Contains(cell)) {
						hiddenObjectCells.Add(cell);
					}
					break;
				case HexagonController.PoiType.Finish:
					// end level!
					FinishLevel ();
					break;
			}
		}
	}

	/// <summary>
	/// The end of level and it's well earned rewards
	/// </summary>
	public void FinishLevel () {
		print ("Finish Level");
		Complete ();
		if (gameWinScreen != null && !gameWinScreen.show) {
			gameWinScreen.Toggle ();
		}
		// Levels with zero secret points never award this medal.
		if (hiddenObjectCells.Count >= hiddenObjectPoints && hiddenObjectPoints > 0) {
			SetMedal (id + MEDAL_SEARCH, true);
		}
		for (int i = 0; i < steps.Length; i++) {
			if (currentSteps <= steps[i]) {
				SetMedal (id + MEDAL_STEPS + i, true); 
			}
		}
		// Both thresholds are inclusive; with luckyChance 0.5 and brainChance 0.75, a chance of
		// exactly 0.5 earns the luck medal only.
		if (currentChance >= brainChance) {
			SetMedal (id + MEDAL_BRAIN, true);
		}
		if (currentChance <= luckyChance) {
			SetMedal (id + MEDAL_LUCK, true);
		}
	}

	/// <summary>
	/// Complete with current parameters
	/// </summary>
	public void Complete () {
		SetCompleted (id, true);
	}
	
	/// <summary>
	/// Mark level as completed
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="completed">If set to <c>true</c> completed.</param>
	public static void SetCompleted (string id, bool completed) {
		Utils.PlayerPrefsSetBool (PREFIX_COMPLETED + id, completed);
	}
	
	/// <summary>
	/// Determines whether level completed
	/// </summary>
	/// <returns><c>true</c> if this instance is completed the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier</param>
	public static bool IsCompleted (string id) {
		return Utils.PlayerPrefsGetBool (PREFIX_COMPLETED + id, false);
	}

	/// <summary>
	/// Sets the medal.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="achieved">If set to <c>true</c> achieved.</param>
	public static void SetMedal (string id, bool achieved) {
		Utils.PlayerPrefsSetBool (PREFIX_MEDAL + id, achieved);
	}
	
	/// <summary>
	/// Gets the medal.
	/// </summary>
	/// <returns><c>true</c> if this instance get medal the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public static bool GetMedal (string id) {
		return Utils.PlayerPrefsGetBool (PREFIX_MEDAL + id, false);
	}
	
	private void Update () {
		
	}
}
