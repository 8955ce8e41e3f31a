/*
 * Builds menu windows with the game kit's opener, pause, delay, level and upgrade components,
 * seeds world variables, runs frames, then checks which windows are enabled. It also checks the
 * elements' locks, colours and captions, the time scale, and the values saved in PlayerPrefs.
 * World variables and PlayerPrefs share one store, so Set and Var read and write the same values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	// The game-over window, the Finish object and a despawn effect lasting 1 s, with the run over.
	private static MenuWindow GameOver (int nextLevel = 2) {
		MenuWindow menu = Window(6);
		menu.enabled = false;
		OpenByGameOver opener = menu.gameObject.AddComponent<OpenByGameOver>();
		opener.MenuObject = menu;
		opener.nextLevel = nextLevel;
		opener.mostKills = "Most Kills";
		opener.mostTech = "Most Tech";
		new GameObject("Background").tag = "Finish";
		GameObject despawn = new GameObject("Despawn");
		despawn.tag = "Respawn";
		despawn.AddComponent<ParticleSystem>().duration = 1;
		LevelSettings.IsGameOver = true;
		return menu;
	}

	[Fact]
	public void GameOverOpensTheMenuOnceTheDespawnEndsAndAppliesTheRecords () {
		Set("Score", 12);
		Set("techScore", 15);
		Set("techForNext", 10);
		MenuWindow menu = GameOver();
		GameObject background = GameObject.FindWithTag("Finish");
		// The effect lasts 1 s, which is 60 steps of 1/60 s. So the menu must still be closed
		// after 60 frames and open two frames later.
		Frames(60);
		Assert.False(menu.enabled);
		Frames(2);
		Assert.True(menu.enabled);
		Assert.False(background.activeSelf);
		Assert.Equal(0, Time.timeScale);
		string[] records = { "Most Kills", "Total Kills", "Exp", "Most Tech", "levelsUnlocked", "Rank", "baseDMG", "baseHP", "techReq" };
		// Both kill records take Score 12 from empty prefs. levelsUnlocked becomes nextLevel - 1 =
		// 1 because techScore 15 reaches techForNext 10.
		Assert.Equal(new[] { 12, 12, 150, 15, 1, 1, 10, 20, 5 }, records.Select(Var));
		Assert.False(menu.Elements[4].locked);
		Assert.Equal(Color.white, menu.Elements[5].color);
	}

	[Fact]
	public void WithNoDespawnEffectNorAssignedMenuThisObjectsMenuOpensAndTheRecordsAreApplied () {
		Set("techScore", 15);
		Set("techForNext", 10);
		MenuWindow menu = Window(6);
		menu.enabled = false;
		OpenByGameOver opener = menu.gameObject.AddComponent<OpenByGameOver>();
		opener.nextLevel = 2;
		opener.mostKills = "Most Kills";
		opener.mostTech = "Most Tech";
		LevelSettings.IsGameOver = true;
		Frames(1);
		Assert.True(menu.enabled);
		// With no despawn effect the menu opens on the first frame. With no MenuObject assigned,
		// it is the window on the opener's own object.
		Assert.Equal(new[] { 1, 1 }, new[] { "Rank", "hasChanged" }.Select(Var));
		Assert.False(menu.Elements[4].locked);
	}

	[Theory]
	[InlineData(199, 1, 10, 20, 1)]
	[InlineData(200, 2, 15, 25, 40)]
	[InlineData(19500, 20, 150, 200, 0)]
	[InlineData(22000, -1, -1, -1, -1)]
	public void RankBandsAreHalfOpenAndNoneMatchesFrom22000 (int exp, int rank, int baseDMG, int baseHP, int techReq) {
		string[] names = { "Rank", "baseDMG", "baseHP", "techReq" };
		// Seeding -1 shows which values were written: 199 gives rank 1, 200 gives rank 2, and
		// 22000 leaves every seed untouched.
		foreach (string name in names)
			Set(name, -1);
		Set("Exp", exp);
		GameOver();
		Frames(62);
		Assert.Equal(new[] { rank, baseDMG, baseHP, techReq }, names.Select(Var));
	}

	[Theory]
	[InlineData(5, 0, false, 2)]// this run reached techForNext: levelsUnlocked is raised to nextLevel-1
	[InlineData(5, 4, false, 4)]// and never lowered
	[InlineData(4, 2, false, 2)]// nextLevel-1 levels were unlocked already
	[InlineData(4, 1, true, 1)]// neither
	public void NextLevelOpensOnTechOrLevelsAlreadyUnlocked (int techScore, int levelsUnlocked, bool locked, int levelsAfter) {
		Set("techScore", techScore);
		Set("techForNext", 5);
		Set("levelsUnlocked", levelsUnlocked);
		MenuWindow menu = GameOver(3);
		Frames(62);
		Assert.Equal(locked, menu.Elements[4].locked);
		Assert.Equal(locked ? Color.red : Color.white, menu.Elements[5].color);
		Assert.Equal(levelsAfter, Var("levelsUnlocked"));
	}

	[Fact]
	public void RecordsAreAppliedOnceAndTheKillRecordOnlyRises () {
		Set("Score", 12);
		Set("Most Kills", 20);
		GameOver();
		Frames(62);
		// Another frame pauses time again, but Total Kills stays 12, so the records were added
		// once. Most Kills keeps 20 over the lower Score.
		Time.timeScale = 1;
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(12, Var("Total Kills"));
		Assert.Equal(20, Var("Most Kills"));
	}

	private static MenuWindow Pause () {
		MenuWindow menu = Window(1);
		PauseGame pause = menu.gameObject.AddComponent<PauseGame>();
		pause.t = 1;
		pause.menuObject = menu;
		return menu;
	}

	[Fact]
	public void PauseHidesThenShowsItsMenuPausesTimeAndMutesMusicUntilClosed () {
		MenuWindow menu = Pause();
		// With t = 1 the window is hidden in the first frame and shown in the second.
		Frames(1);
		Assert.False(menu.enabled);
		Frames(1);
		Assert.True(menu.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("isMusicMuted"));
		menu.enabled = false;
		Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("isMusicMuted"));
	}

	[Fact]
	public void PauseLeavesMusicMutedThatWasOffBefore () {
		PlayerPrefs.SetInt("isMusicMuted", 1);
		MenuWindow menu = Pause();
		Frames(2);
		menu.enabled = false;
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("isMusicMuted"));
	}

	[Fact]
	public void DelayOpenHidesAfterTFramesAndReopensTwoLater () {
		MenuWindow menu = Window(1);
		DelayOpen delay = menu.gameObject.AddComponent<DelayOpen>();
		delay.menuObject = menu;
		delay.t = 2;
		// With t = 2 the window is closed after frames 2 and 3 and open after frame 4.
		Frames(2);
		Assert.False(menu.enabled);
		Frames(1);
		Assert.False(menu.enabled);
		Frames(1);
		Assert.True(menu.enabled);
	}

	private static MenuWindow Levels (int levelsUnlocked) {
		Set("levelsUnlocked", levelsUnlocked);
		MenuWindow levels = Window(5);
		foreach (MenuElement level in levels.Elements)
			level.locked = true;
		levels.gameObject.AddComponent<UnlockLevels>();
		// One frame lets UnlockLevels apply levelsUnlocked before the caller looks.
		Frames(1);
		return levels;
	}

	[Fact]
	public void LevelsUpToTheUnlockedOneOpenAndPDeletesProgress () {
		MenuWindow levels = Levels(2);
		// levelsUnlocked 2 opens the first three elements.
		Assert.Equal(new[] { false, false, false, true, true }, levels.Elements.Select(e => e.locked));
		Input.heldKeys.Add(KeyCode.P);
		Frames(1);
		Assert.Equal(2, Var("levelsUnlocked"));// a player's build keeps it
		Debug.isDebugBuild = true;
		Frames(1);
		Assert.Equal(0, Var("levelsUnlocked"));
	}

	[Fact]
	public void AllFiveLevelsUnlockFromFiveUpward () {
		Assert.All(Levels(5).Elements, e => Assert.False(e.locked));
	}

	[Fact]
	public void UpgradeCostsHundredPerRankLockedBelowItAndMarksTheCurrentLoadout () {
		Set("Loadout rank", 3);
		Set("Credits", 299);
		Set("loadout", 1);
		MenuWindow window = Window(3);
		UnlockUpgrade upgrade = window.gameObject.AddComponent<UnlockUpgrade>();
		upgrade.elementButton = 0;
		upgrade.elementLabel = 1;
		upgrade.elementLabelSelect = 2;
		upgrade.loadoutUpCost = "Loadout cost";
		upgrade.loadoutRank = "Loadout rank";
		upgrade.loadCurrent = 1;
		Frames(1);
		// Cost is 100 × rank 3 = 300. Credits of 299 fall short, so the button is locked and the
		// label red; at 300 it unlocks and turns yellow.
		Assert.Equal(300, Var("Loadout cost"));
		Assert.True(window.Elements[0].locked);
		Assert.Equal(Color.red, window.Elements[1].color);
		// loadout 1 equals loadCurrent, so the element reads "Selected" in yellow; loadout 2 gives
		// "  Select" in white.
		Assert.Equal(("Selected", Color.yellow), (window.Elements[2].caption, window.Elements[2].color));
		Set("Credits", 300);
		Set("loadout", 2);
		Frames(1);
		Assert.False(window.Elements[0].locked);
		Assert.Equal(Color.yellow, window.Elements[1].color);
		Assert.Equal(("  Select", Color.white), (window.Elements[2].caption, window.Elements[2].color));
	}

	[Fact]
	public void MenuWindowShowsItsElementsWhileEnabled () {
		MenuWindow window = Window(2);
		window.Elements[0].color = Color.red;
		window.Elements[1].locked = true;
		Frames(1);
		// Rows sit at y = 100 + 25 × index. A colour other than white is appended, and a locked
		// element is marked disabled.
		Assert.Equal(new[] { "Label (10, 100, 200, 25) Element 1 " + Color.red, "Label (10, 125, 200, 25) Element 2 (disabled)" }, Engine.screenLines);
		window.enabled = false;
		Frames(1);
		Assert.Empty(Engine.screenLines);
	}
}
