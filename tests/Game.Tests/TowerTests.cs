/*
 * Plays tower runs that start in town. Tower loads the tower scene after an optional setup has
 * changed saved data. Each test then moves through floors by clicking the door, waiting play time,
 * or setting EndlessEnemyGeneratorControl.Stage before the next floor begins. Level, Floors and
 * Audio are looked up anew on each access, so they follow scene reloads. ClearFloor ends waves
 * without combat by taking each started enemy's full hp.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowerTests {

	/// <summary>A member in town goes up to the tower through the loader.</summary>
	public static void Tower (System.Action setup = null) {
		// The setup runs inside TownTests.Town, so saved data is in place before the town and the
		// tower read it.
		TownTests.Town (setup);
		Play.More ("click UGUI/Buttons/Tower", "wait 1", "click UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "wait 1");
		// Scene 3 is the tower; the checks that return home expect 1, the town.
		Assert.Equal (3, Application.loadedLevel);
	}

	static LevelManager Level {
		get { return Host.Find ("LevelManager").GetComponent<LevelManager> (); }
	}

	static EndlessEnemyGeneratorControl Floors {
		get { return Level.Enemy_Generator_Control; }
	}

	static AudioManager Audio {
		get { return Host.Find ("AudioSource").GetComponent<AudioManager> (); }
	}

	static bool Active (string path) {
		// activeInHierarchy is false also when a parent is inactive, unlike activeSelf.
		return Host.Find (path).activeInHierarchy;
	}

	static string Mesh (string path) {
		return Host.Find (path).GetComponent<TextMesh> ().text;
	}

	static int Best () {
		return Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14);
	}

	// The fight has its own tests (FightTests); here each enemy that has started dies by a hit that
	// takes all its hp, until the wave is cleared.
	static void ClearFloor () {
		// At most 40 half-second rounds, 20 seconds of play, before the final assertion fails.
		for (int i = 0; i < 40 && !Level.IsClear; i++) {
			Play.More ("wait 0.5");
			foreach (CharacterBehavior e in Host.Find ("View/EnemyGroup").GetComponentsInChildren<CharacterBehavior> ()) {
				// Enemies whose CharacterChangeColor renderer is still null are skipped and
				// retried in a later round.
				if (e.CurrentHP > 0 && e.GetComponent<CharacterChangeColor> ().rend != null) {
					e.DeductionHP ((int)e.CurrentHP);
				}
			}
		}
		Assert.True (Level.IsClear);
	}

	[Fact]
	public void TheRunStartsOnARestFloorWithTheDoorAndTheMerchant () {
		Tower ();
		Assert.Equal (0, Floors.Stage);
		// Stage 0 rests: EnemyMode 1, the generator off and the ordinary music, clip 1.
		Assert.Equal (1, Floors.EnemyMode);
		Assert.True (Host.Find ("Background/Door").GetComponent<BoxCollider2D> ().enabled);
		Assert.True (Active ("Background/Businessman"));
		Assert.False (Level.Enemy_Generator.enabled);
		Assert.Same (Audio.AllClip [1], Host.Find ("BGM").GetComponent<AudioSource> ().clip);
		Assert.False (Active ("UI/proclamation"));
		Assert.False (Active ("UI/BossHP/Bar"));
		Assert.False (Active ("UnityAds"));
		Assert.False (Active ("UGUI/StopBtn"));
		// The stage-1 stop button goes straight back to the town, level 1.
		Play.More ("click UGUI/StopBtn_stage1", "wait 1");
		Assert.Equal (1, Application.loadedLevel);
	}

	// Gold and items picked up so far are saved and synced at the door; the floor number shows, then
	// the wave begins.
	[Fact]
	public void TheDoorSavesAndSyncsThenTheNextFloorAndItsWaveCome () {
		Tower (() => Base64.initCurrency (100, 0));
		Level.Coin_Display.targetValue = 7;
		// 7 gold is picked up on the floor and item 3 sits in the field's first temporary slot.
		// The door adds them to the saved 100 and to the first item slot: 107 and 3.
		Host.Find ("UI/ItemField").GetComponent<ItemFieldControl> ().tempItem [0] = 3;
		Play.More ("click Background/Door", "wait 0.5");
		Assert.False (Host.Find ("Background/Door").GetComponent<BoxCollider2D> ().enabled);
		Assert.False (Active ("Background/Businessman"));
		Assert.True (Active ("UGUI/StopBtn"));
		Assert.Equal (107, Base64.consumeGold (-1));
		Assert.Equal (3, Base64.loadAllItems () [0]);
		Assert.True (DBIO.succeeded);
		Play.More ("wait 2.5");
		// 2.5 seconds after the door the floor is 1, and the best has risen to 1 as well.
		Assert.Equal (1, Level.LevelNum);
		Assert.Equal (1, Best ());
		StageCaptionNum caption = Host.Find ("UI/StageCaption").GetComponent<StageCaptionNum> ();
		Assert.True (caption.NumGroupPool [0].activeSelf);
		// The caption's first digit uses NumImage[1], the image for floor 1's digit.
		Assert.Same (caption.NumImage [1], caption.NumGroupPool [0].GetComponent<SpriteRenderer> ().sprite);
		Assert.Contains (Audio.AllClip [global::Audio.Stage_79], Audio.SE.played);
		Play.More ("wait 2.5");
		Assert.True (Level.IsFight);
		// The wave targets 3 to 5 enemies, and a floor-1 enemy has 100 max hp.
		Assert.InRange (Level.LevelTargetNum, 3, 5);
		CharacterBehavior enemy = Host.Find ("View/EnemyGroup").GetComponentInChildren<CharacterBehavior> ();
		Assert.Equal (100, enemy.MaxHP.y);
	}

	[Fact]
	public void ClearingTheWaveShowsTheClearCaptionThenTheNextFloor () {
		Tower ();
		Play.More ("click Background/Door", "wait 3");
		ClearFloor ();
		// Every kill is counted: the total equals the wave's target.
		Assert.Equal (Level.LevelTargetNum, Level.TotalKillNum);
		Assert.True (Level.Coin_Display.totalValue > 0);
		Play.More ("wait 1.2");
		Assert.True (Level.ClearCaption.parameters.ContainsKey ("show"));
		Play.More ("wait 2.3");
		Assert.Equal (2, Level.LevelNum);
		StageCaptionNum caption = Host.Find ("UI/StageCaption").GetComponent<StageCaptionNum> ();
		Assert.Same (caption.NumImage [2], caption.NumGroupPool [0].GetComponent<SpriteRenderer> ().sprite);
	}

	// The boss comes alone with its bar and music; its death slows time with the camera close on the
	// hero, which then returns, and counts two seconds later.
	[Fact]
	public void EveryTenthFloorIsABossFloor () {
		Tower ();
		Play.More ("click Background/Door");
		// Setting Stage to 9 after the door click makes the coming floor the tenth, a boss floor.
		Floors.Stage = 9;
		Play.More ("wait 3");
		Assert.Equal (10, Level.LevelNum);
		Assert.True (Level.BossCaption.parameters.ContainsKey ("show"));
		// Clip 70 plays with the boss caption, and clip 0 becomes the background music.
		Assert.Contains (Audio.AllClip [70], Audio.SE.played);
		AudioSource bgm = Host.Find ("BGM").GetComponent<AudioSource> ();
		Assert.Same (Audio.AllClip [0], bgm.clip);
		Play.More ("wait 2.5");
		CharacterBehavior boss = Host.Find ("View/EnemyGroup").GetComponentInChildren<CharacterBehavior> ();
		Assert.True (boss.IsBoss);
		Assert.Equal (4, boss.transform.position.x);
		Assert.True (Active ("UI/BossHP/Bar"));
		boss.DeductionHP ((int)boss.CurrentHP);
		Play.More ("wait 0.1");
		// A capture frame rate of 600 during the slow motion, with the camera narrower than its
		// usual 5.
		Assert.Equal (600, Time.captureFramerate);
		Assert.True (Camera.main.orthographicSize < 5);
		Play.More ("wait 3");
		Assert.Equal (0, Time.captureFramerate);
		Assert.Equal (new Vector3 (0, 0, -10), Camera.main.transform.position);
		Assert.Equal (5, Camera.main.orthographicSize);
		// Three seconds on, the total still counts 0; ClearFloor then waits until the floor
		// reports clear.
		Assert.Equal (0, Level.TotalKillNum);
		ClearFloor ();
		Play.More ("wait 3.5");
		// 3.5 seconds after the clear, floor 11 begins, the bar hides and clip 1 returns.
		Assert.Equal (11, Level.LevelNum);
		Assert.False (Active ("UI/BossHP/Bar"));
		Assert.Same (Audio.AllClip [1], bgm.clip);
	}

	[Fact]
	public void PauseHoldsTheFloorUntilResumedAndItsMenuEndsTheRun () {
		Tower ();
		Play.More ("click Background/Door", "wait 3", "click UGUI/StopBtn", "wait 3");
		// Pausing sets timeScale to 0, stops the fight and shows the floor as Stage:1.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Stage:1", TownTests.Text ("UGUI/Pause/Menu/StageNum"));
		Assert.False (Level.IsFight);
		Play.More ("click UGUI/Pause/Menu/Resume", "wait 2");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("UGUI/Pause/Menu"));
		Assert.True (Level.IsFight);
		// Town from the pause menu ends the run with the score screen, and time runs again.
		Play.More ("click UGUI/StopBtn", "click UGUI/Pause/Menu/Town", "wait 6");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("UI/Score/TapToContinue"));
		Play.More ("tap 0 0", "wait 1");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void AVideoSkipsToTenFloorsBelowTheBest () {
		Tower (() => Base64.saveEncrypted ("HIGHESTLEVEL", 35, 12, 14));
		// 35 - 10 = 25; the text breaks the line before the floor.
		Assert.Equal ("Watch a video to go to\n25 F", Mesh ("UnityAds/text"));
		// The click prints a finished rewarded-video result and hides the offer.
		Assert.Contains ("Advertisement rewardedVideo: Finished", Play.More ("click UnityAds"));
		Assert.False (Active ("UnityAds"));
		Assert.False (Host.Find ("Background/Door").GetComponent<BoxCollider2D> ().enabled);
		Assert.True (Active ("UGUI/StopBtn"));
		Play.More ("wait 3");
		// Three seconds later the run is on floor 26, and the best stays 35.
		Assert.Equal (26, Level.LevelNum);
		Assert.Equal (35, Best ());
	}

	// With no revive item the run ends: the tally, then a tap saves the gold with the score and goes
	// home through the loader.
	[Fact]
	public void TheHerosDeathEndsTheRunAndATapTakesTheScoreHome () {
		Tower (() => Base64.initCurrency (100, 0));
		Play.More ("click Background/Door", "wait 3");
		ClearFloor ();
		// Four seconds let floor 2 begin before the hero dies, so the tally shows floor 2.
		Play.More ("wait 4");
		CharacterBehavior hero = Level.PlayerBehavior;
		hero.DeductionHP ((int)hero.CurrentHP);
		Play.More ("wait 12");
		ScoreCalculation score = Level.ScoreControl;
		Assert.Equal (Level.Coin_Display.totalValue.ToString (), Mesh ("UI/Score/Gold"));
		Assert.Equal (score.TotalScore.ToString (), Mesh ("UI/Score/Total"));
		Assert.Equal ("2", Mesh ("UI/Score/Floor"));
		Assert.Equal (2, Best ());
		Assert.True (Active ("UI/Score/TapToContinue"));
		Play.More ("tap 0 0", "wait 1");
		Assert.Equal (1, Application.loadedLevel);
		// The tap adds TotalScore to the 100 saved before the run.
		Assert.Equal (100 + score.TotalScore, Base64.consumeGold (-1));
	}

	// The last digit tells the kind: 0 boss, 1-4 small, 5 rest, 6-9 medium, and floor 0 rests; the
	// element turns every five floors.
	[Fact]
	public void FloorKindsFollowTheLastDigit () {
		Tower ();
		AudioSource bgm = Host.Find ("BGM").GetComponent<AudioSource> ();
		// Parallel tables of stage, expected EnemyMode and expected element. By the table, floors
		// 1-5 have element 0, 6-10 element 1, 11-15 element 2, 16-20 element 3, and 21 wraps to 0.
		int[] stages = { 0, 1, 4, 5, 6, 9, 10, 11, 15, 20, 21 };
		int[] modes = { 1, 2, 2, 1, 3, 3, 0, 2, 1, 0, 2 };
		int[] elements = { 0, 0, 0, 0, 1, 1, 1, 2, 2, 3, 0 };
		for (int i = 0; i < stages.Length; i++) {
			Floors.Stage = stages [i];
			Floors.StageOperation ();
			Assert.Equal (modes [i], Floors.EnemyMode);
			Assert.Equal (elements [i], Floors.Attribute);
			Assert.Same (Audio.AllClip [modes [i] == 0 ? 0 : 1], bgm.clip);
			// Rest floors allow no enemies; every other kind allows 1 to 5.
			Assert.InRange (Floors.MaxEnemyNum, modes [i] == 1 ? 0 : 1, modes [i] == 1 ? 0 : 5);
		}
	}

	[Fact]
	public void PastFloor400OnlyTheNoticeShows () {
		Tower ();
		Play.More ("click Background/Door");
		// Stage 400 makes the coming floor 401: the notice shows, and no wave or caption digit
		// does.
		Floors.Stage = 400;
		Play.More ("wait 5");
		Assert.Equal (401, Level.LevelNum);
		Assert.True (Active ("UI/proclamation"));
		Assert.Equal (0, Floors.MaxEnemyNum);
		Assert.False (Level.IsFight);
		Assert.False (Level.Enemy_Generator.enabled);
		Assert.False (Host.Find ("UI/StageCaption").GetComponent<StageCaptionNum> ().NumGroupPool [0].activeSelf);
	}

	// The best floor is only ever raised: not by the door or a lower floor, and the score shows it
	// without the new-best caption when the run did not pass it.
	[Fact]
	public void OnlyAHigherFloorBecomesTheBest () {
		Tower (() => Base64.saveEncrypted ("HIGHESTLEVEL", 30, 12, 14));
		Play.More ("click Background/Door", "wait 3");
		Assert.Equal (1, Level.LevelNum);
		Assert.Equal (30, Best ());
		Floors.Stage = 30;
		// NextStage from stage 30 enters floor 31, which passes the best of 30 and raises it to
		// 31.
		Level.NextStage ();
		Assert.Equal (31, Best ());
		Play.More ("click UGUI/StopBtn", "click UGUI/Pause/Menu/Town", "wait 6");
		Assert.Equal ("31", Mesh ("UI/Score/Best"));
		Assert.False (Active ("UI/Score/NewBest"));
	}

	// Gold 10000, floor 5, 25 kills, best combo 30: 500 + 250 + 3000 on top, counted up in full.
	[Fact]
	public void TheScoreAddsFloorKillAndComboBonusesToTheGold () {
		Tower ();
		Level.Coin_Display.totalValue = 10000;
		Level.TotalKillNum = 25;
		Level.PlayerBehavior.ComboControl.MaxCombo = 30;
		// By the expected labels: floor 5 gives 500, 25 kills give 250 and a combo of 30 gives
		// 3000, so 10000 + 3750 = 13750.
		Floors.Stage = 5;
		// setGameResult(true) ends the run directly; eight seconds let the count-up finish.
		Level.setGameResult (true);
		Play.More ("wait 8");
		Assert.Equal ("10000", Mesh ("UI/Score/Gold"));
		Assert.Equal ("500", Mesh ("UI/Score/Level"));
		Assert.Equal ("250", Mesh ("UI/Score/Kill"));
		Assert.Equal ("3000", Mesh ("UI/Score/Combo"));
		Assert.Equal ("13750", Mesh ("UI/Score/Total"));
		Assert.Equal ("13750", TownTests.Text ("UI/Money_Text"));
	}

	static string Dress () {
		// Skin name, weapon sprite and hand sprite, joined by spaces.
		return Host.Find ("View/Player/Skeleton").GetComponent<SkeletonAnimation> ().skeleton.skin + " " + Host.Find ("View/Player/Weapon").GetComponent<SpriteRenderer> ().sprite.name
			+ " " + Host.Find ("View/Player/Hand").GetComponent<SpriteRenderer> ().sprite.name;
	}

	// The hero wears the skin and hand of the hero chosen at creation and holds the equipped
	// weapon: the girl with the first weapon, then the boy with the weapon equipped in town.
	[Fact]
	public void TheHeroWearsTheChosenSkinAndHoldsTheEquippedWeapon () {
		ChooseTests.NewMemberAtHeroCreation ();
		// The tap at (3, 0) picks the hero; the button confirms the choice.
		Play.More ("tap 3 0", "click ChooseCanvas/Button", "wait 1");
		Assert.Equal ("girl weapon_0 Hand_1", Dress ());
		BlacksmithTests.Blacksmith ();
		Play.More ("click UGUI/Blacksmith/Window/Mask/WepSlots/Wep1/Equip", "click UGUI/Blacksmith/Window/Close", "wait 1",
			"click UGUI/Buttons/Tower", "wait 1", "click UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "wait 1");
		Assert.Equal ("boy weapon_12 Hand_0", Dress ());
	}

	[Fact]
	public void LeavingWaitsUntilTheSyncSucceeded () {
		Tower ();
		// With UID saved as 999, the sync reports an error. After the tap the game stays in the
		// tower, level 3.
		Base64.saveEncrypted ("UID", "999", 8, 4);
		Level.setGameResult (true);
		string output = Play.More ("wait 6", "tap 0 0", "wait 1");
		Assert.True (DBIO.errorDetected);
		Assert.Contains ("dbacc not ready", output);
		Assert.Equal (3, Application.loadedLevel);
	}
}
