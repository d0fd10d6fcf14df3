/*
 * Builds each scene as the example does and steps the static engine so Start runs. Each test then
 * calls script methods and asserts on positions, active flags, texts, PlayerPrefs and the loaded
 * level. PlayerPrefs and the clock outlive a test, so tests that read saved keys set them first.
 * Each scene build clears the objects left by the test before.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads its scene as the example builds it and plays it with Engine.Step.
public class JobTests {
	[Fact]
	public void ScoreLabelShowsTheScoreAndIgnoresAnObjectWithoutText() {
		var (score, _, _) = Scenes.Level();
		scoreManager bare = new GameObject("NoText").AddComponent<scoreManager>();
		Engine.Step(0.25f);

		score.updateScore(7);
		// The object named NoText has no Text component, so the test holds only if its updateScore
		// call returns without throwing.
		bare.updateScore(7);
		Assert.Equal("Score: 7", score.GetComponent<Text>().text);
	}

	[Fact]
	public void LockedLevelsGetTheirWorldsLockOnTheirWorldsPanel() {
		UnlockAllLevels();
		PlayerPrefs.SetInt("1-2", -1);
		PlayerPrefs.SetInt("2-6", -1);
		PlayerPrefs.SetInt("3-5", -1);
		scrollThrough scroll = Scenes.LevelSelect();
		Engine.Step(0.25f);

		// Instantiate names copies original + "(Clone)", and Engine.scene keeps creation order, so
		// clones[0] is the first lock made.
		GameObject[] clones = Engine.scene.Where(o => o.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(new[] { "yellowLock(Clone)", "orangeLock(Clone)" }, clones.Select(c => c.name));
		Assert.Equal(new Vector3(0, 200, 0), clones[0].transform.position);
		Assert.Same(scroll.levelPanels[0].transform, clones[0].transform.parent);
		Assert.Equal(new Vector3(500, -250, 0), clones[1].transform.position);
		Assert.Same(scroll.levelPanels[1].transform, clones[1].transform.parent);
	}

	[Fact]
	public void PanelsSlideOneScreenLeftThenBack() {
		UnlockAllLevels();
		scrollThrough scroll = Scenes.LevelSelect();
		Engine.Step(0.25f);

		scroll.movePanelsLeft(1);
		Engine.Step(0.25f);
		// A quarter second into the half-second lerp, panel 0 is half way from 0 to -1280, at
		// -640.
		Assert.Equal(-Screen.width / 2, scroll.levelPanels[0].transform.position.x);
		Engine.Step(0.25f);
		Engine.Step(0.25f);
		Assert.Equal(new float[] { -Screen.width, 0, 2 * Screen.width }, scroll.levelPanels.Select(p => p.transform.position.x));

		scroll.movePanelsRight(0);
		Engine.Step(0.5f);
		Engine.Step(0.25f);
		Assert.Equal(new float[] { 0, Screen.width, 2 * Screen.width }, scroll.levelPanels.Select(p => p.transform.position.x));
	}

	[Fact]
	public void WheelTurnsItsAngleAboutZEachFrame() {
		UnlockAllLevels();
		Scenes.LevelSelect();
		Engine.Step(0.25f);
		Engine.Step(0.25f);

		// A rotationAngle of 5 turned once per frame over two frames gives z = 10.
		Assert.Equal(new Vector3(0, 0, 10), GameObject.Find("Wheel").transform.eulerAngles);
	}

	[Fact]
	public void TutorialHintsFollowEachOther() {
		var (_, tap, defeat) = Scenes.Level();
		Engine.Step(0.25f);

		tap.changeText();
		Assert.False(tap.coinsText.activeSelf);
		Assert.True(tap.jumpText.activeSelf);
		defeat.changeText();
		Assert.True(defeat.enemiesText.activeSelf);
		Assert.False(defeat.jumpText.activeSelf);
		defeat.watchAmmo();
		Assert.Equal("Watch your ammo!", defeat.enemiesText.GetComponent<Text>().text);
		defeat.endLevel();
		Assert.False(defeat.enemiesText.activeSelf);
	}

	[Fact]
	public void NewWeaponShowsOnlyTheFirstTimeItsSceneIsPlayed() {
		PlayerPrefs.SetInt("hasAR", 0);
		updateTimer complete = Scenes.LevelComplete(8, 9);
		Engine.Step(0.25f);
		Assert.NotNull(GameObject.Find("NewWeapon"));
		Assert.Null(GameObject.Find("CompleteScreen"));
		Assert.Null(complete.timer.text);
		// With hasAR at 0, the first frames leave NewWeapon showing, hide CompleteScreen, leave
		// the timer empty and save hasAR as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("hasAR"));

		complete.CompleteGame();
		Assert.Null(GameObject.Find("NewWeapon"));
		Assert.NotNull(GameObject.Find("CompleteScreen"));
		Engine.Step(0.5f);
		Assert.Equal("1", complete.timer.text);
		Engine.Step(1.5f);
		Engine.Step(0.125f);
		// After the countdown's 1.5 s, one more frame loads nextLevelIndex.
		Assert.Equal(9, Application.loadedLevel);

		Scenes.LevelComplete(8, 9);
		Engine.Step(0.25f);
		// The second build reads the hasAR of 1 saved above, so NewWeapon is hidden.
		Assert.Null(GameObject.Find("NewWeapon"));
	}

	[Fact]
	public void CountdownShowsTheAdThenLoadsTheNextLevel() {
		updateTimer complete = Scenes.LevelComplete(5, 6);
		StringWriter output = new StringWriter();
		// Captures the console, since the ads stub reports a shown ad only by printing a line.
		System.Console.SetOut(output);
		Engine.Step(0.5f);
		Assert.Null(GameObject.Find("NewWeapon"));
		Assert.NotNull(GameObject.Find("CompleteScreen"));
		Assert.Equal("1", complete.timer.text);

		Engine.Step(1.5f);
		Assert.Equal("0", complete.timer.text);
		Assert.Contains("ad was shown", output.ToString());
		Assert.True(complete.loadingScreen.activeSelf);
		Engine.Step(0.0625f);
		Assert.Equal(5, Application.loadedLevel);
		Engine.Step(0.0625f);
		// The timer reaches "0" and the ad is shown one frame before level 6 loads, so each of
		// these short steps is one frame.
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void WeaponSelectLocksMissingWeaponsAndSavesTheChoice() {
		PlayerPrefs.SetInt("weapon", 1);
		PlayerPrefs.SetInt("hasAR", 1);
		PlayerPrefs.SetInt("hasShot", 0);
		PlayerPrefs.SetInt("hasMini", 0);
		weaponSelect select = Scenes.WeaponSelect();
		Engine.Step(0.25f);

		Assert.Equal(new[] { false, true, false }, select.playerRepresentations.Select(p => p.activeSelf));
		Assert.Equal(new[] { true, false, false }, Scenes.weaponButtons.Select(b => GameObject.Find(b).GetComponent<Button>().interactable));
		GameObject[] locks = Engine.scene.Where(o => o.name == "Lock(Clone)").ToArray();
		// Only the two weapons saved as 0 get a lock, and both locks hang under Canvas.
		Assert.Equal(new[] { -115f, -350f }, locks.Select(l => l.transform.position.y));
		Assert.All(locks, l => Assert.Same(GameObject.Find("Canvas").transform, l.transform.parent));

		select.selectWeapon(2);
		Assert.Equal(new[] { false, false, true }, select.playerRepresentations.Select(p => p.activeSelf));
		Assert.Equal(2, PlayerPrefs.GetInt("weapon"));
	}

	/// <summary>
	/// Sets each of the 18 keys "1-1" to "3-6" to 0; tests then set chosen keys to -1.
	/// </summary>
	static void UnlockAllLevels() {
		for (int world = 1; world <= 3; world++)
			for (int level = 1; level <= 6; level++)
				PlayerPrefs.SetInt(world + "-" + level, 0);
	}
}
