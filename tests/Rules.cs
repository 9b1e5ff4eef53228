/*
 * Checks the game's rules by calling its classes directly rather than through tapped commands:
 * angle and movement helpers, boolean preferences, cell damage and reachability, level order,
 * medals, luck and MD5 hashing. Tests that need a live cell or LevelController first build one
 * with Level from the shared Game fixture.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own classes.</summary>
public class Rules : Game {

	[Fact]
	public void UtilsAnglesMovesAndBooleanPrefs () {
		// The first angle minus the second, wrapped into a half turn either way: 350 - 10 = 340
		// becomes -20, and 10 - 350 = -340 becomes 20.
		Assert.Equal (-20f, Utils.angleDiff (350, 10), 3);
		Assert.Equal (20f, Utils.angleDiff (10, 350), 3);
		// Straight down gives 270, so angles run counterclockwise from the x axis within 0 to 360.
		Assert.Equal (270f, Utils.angleTo (new Vector2 (0, -1)), 3);
		Transform t = new GameObject ("mover").transform;
		// From the origin, the target (3, 4) is 5 units away. A move of 1 * 1 = 1 unit lands at
		// (0.6, 0.8).
		Utils.MoveTransformToPoint (t, 1, new Vector2 (3, 4), 1);
		Assert.Equal (0.6f, t.position.x, 3);
		// A move of 10 overshoots the remaining 4 units, and the transform stops exactly on the
		// target.
		Utils.MoveTransformToPoint (t, 10, new Vector2 (3, 4), 1);
		Assert.Equal (4f, t.position.y, 3);
		// A missing key returns the given default, but a stored -1 reads as false even with a
		// default of true.
		Assert.True (Utils.PlayerPrefsGetBool ("unset", true));
		PlayerPrefs.SetInt ("negative", -1);
		Assert.False (Utils.PlayerPrefsGetBool ("negative", true));
	}

	[Fact]
	public void CellDamageAndCrackSprites () {
		Level ("Map001");
		HexagonController cell = Get<HexagonController> ("1:0");
		// With 0 as the first argument, 100 damage leaves hp at 100. With 100, 40 damage takes hp
		// to 60, and 200 damage stops at 0 rather than going negative.
		cell.SetDamage (0, 100, 0);
		Assert.Equal (100, cell.hp);
		cell.SetDamage (100, 40, 0);
		Assert.Equal (60, cell.hp);
		cell.SetDamage (100, 200, 0);
		Assert.Equal (0, cell.hp);
		Assert.Equal ("crack3", cell.CrackSprite ().sprite.name);
		// After three damage calls, the cell still has a single child.
		Assert.Equal (1, cell.transform.childCount);
	}

	[Fact]
	public void TryChanceAndWhereTheHeroMayGo () {
		Level ("Map001");
		HexagonController cell = Get<HexagonController> ("1:0");
		// A full-hp cell gives a chance of 100 and hp 30 gives 60, but a damageStepChance of 0
		// makes the chance 0 whatever the hp.
		Assert.Equal (100, cell.TryDamageChance ());
		cell.hp = 30;
		Assert.Equal (60, cell.TryDamageChance ());
		cell.damageStepChance = 0;
		Assert.Equal (0, cell.TryDamageChance ());
		Assert.True (cell.CanStep () && cell.CanTry ());
		// Broken ice allows neither stepping nor trying. Broken ground can still be stepped on but
		// not tried. NoWay blocks the way, and so does an Obstacle floor.
		cell.hp = 0;
		Assert.False (cell.CanStep () || cell.CanTry ());
		cell.floorType = HexagonController.FloorType.Ground;
		Assert.True (cell.CanStep ());
		Assert.False (cell.CanTry ());
		cell.poiType = new HexagonController.PoiType[] { HexagonController.PoiType.NoWay };
		Assert.False (cell.HasWay () || cell.CanStep ());
		cell.floorType = HexagonController.FloorType.Obstacle;
		cell.poiType = new HexagonController.PoiType[0];
		Assert.False (cell.CanStep ());
		// The start cell at the origin counts as near 1:0. The cell's own position does not, and
		// neither does a point much further along x.
		Assert.True (cell.IsCellNear (new Vector2 (0, 0)));
		Assert.False (cell.IsCellNear (Utils.position2D (cell.transform)));
		Assert.False (cell.IsCellNear (new Vector2 (4.5f, 0.866f)));
	}

	[Fact]
	public void LevelsFollowThePlayOrder () {
		// The play order skips Map003 after Map002. An empty string marks the ends of the order
		// and an index past it.
		Assert.Equal ("Map004", LevelController.NextLevel ("Map002"));
		Assert.Equal ("Map002", LevelController.PrevLevel ("Map004"));
		Assert.Equal ("", LevelController.NextLevel ("Map000"));
		Assert.Equal ("", LevelController.PrevLevel ("Map001"));
		Assert.Equal ("", LevelController.GetLevelIdByIndex (12));
	}

	[Fact]
	public void MedalsForStepsSearchAndLuck () {
		Level ("Map005");
		LevelController level = Get<LevelController> ("Level");
		// Twelve steps at a chance of 0.5 earn steps1, steps2 and luck on Map005, but not steps0,
		// brain or search.
		level.currentSteps = 12;
		level.currentChance = 0.5f;
		level.FinishLevel ();
		Assert.False (LevelController.GetMedal ("Map005medal_steps0"));
		Assert.True (LevelController.GetMedal ("Map005medal_steps1") && LevelController.GetMedal ("Map005medal_steps2"));
		Assert.True (LevelController.GetMedal ("Map005medal_luck"));
		Assert.False (LevelController.GetMedal ("Map005medal_brain") || LevelController.GetMedal ("Map005medal_search"));
	}

	[Fact]
	public void LuckShrinksOnRiskyStepsAndHiddenObjectsEarnSearch () {
		// The cell at hp 30 with a step chance of 20 holds a hidden object, and a single
		// hidden-object point is enough for the search medal.
		Level ("Map006", "set Level hiddenObjectPoints 1", "set 1:0 poiType HiddenObject", "set 1:0 hp 30", "set 1:0 damageStepChance 20");
		LevelController level = Get<LevelController> ("Level");
		level.OnCellStep (Get<HexagonController> ("1:0"));
		// One risky step onto that cell leaves currentChance at 0.8.
		Assert.Equal (0.8f, level.currentChance, 3);
		level.FinishLevel ();
		Assert.True (LevelController.GetMedal ("Map006medal_search"));
	}

	[Fact]
	public void Md5SumIsLowercaseHex () {
		// The expected values are the standard MD5 digests of the empty string and "abc", written
		// as 32 lowercase hex digits.
		Assert.Equal ("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum (""));
		Assert.Equal ("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum ("abc"));
	}
}
