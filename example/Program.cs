using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part on the stand-in: loads the game's scenes, built in code as the engine
/// would load them, plays them and prints what a player would see. Saved PlayerPrefs come from
/// the arguments as key=value, e.g. hasAR=1 1-2=-1.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		foreach (string arg in args) {
			string[] pair = arg.Split('=');
			// Each argument needs an '=' followed by an integer, or pair[1] is missing or
			// int.Parse throws; only the part between the first and second '=' is read, so
			// "1-2=-1" stores -1 under "1-2".
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}

		scrollThrough levelSelect = Scenes.LevelSelect();
		// A quarter second gives two frames, and each script's Start runs in the first, before any
		// method is called here.
		Play(0.25f, "level select");
		levelSelect.movePanelsLeft(1);
		Play(levelSelect.lerpTime, "after movePanelsLeft(1)");

		weaponSelect weapons = Scenes.WeaponSelect();
		Play(0.125f, "weapon select");
		// GameObject.Find sees only active objects, and a button still interactable marks a weapon
		// the player has. For example, hasAR=1 with hasShot and hasMini at 0 gives index 0; no
		// interactable button gives -1, and the selection is skipped.
		int lastUnlocked = Array.FindLastIndex(Scenes.weaponButtons, name => GameObject.Find(name).GetComponent<Button>().interactable);
		if (lastUnlocked >= 0) {
			weapons.selectWeapon(lastUnlocked);
			Play(0.125f, "after selectWeapon(" + lastUnlocked + ")");
		}

		var (score, tapToJump, defeatEnemies) = Scenes.Level();
		Play(0.125f, "level");
		foreach (int points in new[] { 10, 25, 40 }) {
			score.updateScore(points);
			Play(0.125f, "after updateScore(" + points + ")");
		}
		tapToJump.changeText();
		Play(0.125f, "after tut_tapToJump.changeText");
		defeatEnemies.changeText();
		Play(0.125f, "after tut_defeatEnemies.changeText");
		defeatEnemies.watchAmmo();
		Play(0.125f, "after watchAmmo");
		defeatEnemies.endLevel();
		Play(0.125f, "after endLevel");

		updateTimer complete = Scenes.LevelComplete(8, 9);
		Play(0.5f, "level complete");
		// Find sees only active objects, so CompleteGame is called only while the new-weapon
		// object is still showing after the first frames, as it is when hasAR was 0.
		if (GameObject.Find("NewWeapon")) {
			complete.CompleteGame();
			Play(0.5f, "after CompleteGame");
		}

		Scenes.LevelComplete(5, 6);
		// Plays half-second steps until a script loads another level; this screen's countdown ends
		// by loading level 6, which ends the loop.
		while (Application.loadedLevel == 5)
			Play(0.5f, "level complete");
	}

	// Plays frames of an eighth of a second, then prints every active object of the scene.
	static void Play(float seconds, string step) {
		// 0.125 is exact in binary, so the sum hits each multiple exactly: 0.25 gives two frames,
		// 0.5 four, and any positive time under 0.125 still one.
		for (float played = 0; played < seconds; played += 0.125f)
			Engine.Step(0.125f);
		Console.WriteLine("== " + step + ", loaded level " + Application.loadedLevel);
		// Engine.scene keeps creation order, and prefabs were taken out of it, so the printout
		// lists only objects of the scene.
		foreach (GameObject o in Engine.scene.Where(o => o.activeSelf)) {
			Transform t = o.transform;
			Console.WriteLine("  " + o.name + " at " + t.position
				+ (t.eulerAngles.z != 0 ? ", angle " + t.eulerAngles.z : "")
				+ (t.parent ? " under " + t.parent.gameObject.name : "")
				+ (o.GetComponent<Text>() ? ": \"" + o.GetComponent<Text>().text + "\"" : "")
				+ (o.GetComponent<Button>() && !o.GetComponent<Button>().interactable ? ", locked" : ""));
		}
	}
}

/// <summary>
/// The game's scenes, each built as the engine would load it: objects, their scripts and the
/// public fields set as in the Inspector.
/// </summary>
public static class Scenes {
	public static readonly string[] weaponButtons = { "ButtonAR", "ButtonSHOT", "ButtonMINI" };

	public static scrollThrough LevelSelect() {
		Application.LoadLevel(1);
		scrollThrough scroll = new GameObject("LevelSelect").AddComponent<scrollThrough>();
		scroll.levelPanels = Enumerable.Range(0, 3).Select(i => {
			GameObject panel = new GameObject("Panel" + i);
			// Panels sit one screen width apart: x = 0, 1280 and 2560 with the stub's width.
			panel.transform.position = new Vector3(i * Screen.width, 0, 0);
			return panel;
		}).ToArray();
		scroll.lerpTime = 0.5f;
		scroll.numWorlds = 3;
		scroll.numLevels = 6;
		scroll.lastWorldHelper = 2;
		scroll.yellowLock = Prefab("yellowLock");
		scroll.orangeLock = Prefab("orangeLock");
		scroll.redLock = Prefab("redLock");
		new GameObject("Wheel").AddComponent<spinWheel>().rotationAngle = 5;
		return scroll;
	}

	public static weaponSelect WeaponSelect() {
		Application.LoadLevel(2);
		GameObject canvas = new GameObject("Canvas");
		foreach (string name in weaponButtons)
			new GameObject(name).AddComponent<Button>().transform.SetParent(canvas.transform, false);
		weaponSelect select = new GameObject("WeaponSelect").AddComponent<weaponSelect>();
		select.playerRepresentations = new[] { new GameObject("AR"), new GameObject("Shotgun"), new GameObject("Minigun") };
		select.lockButton = Prefab("Lock");
		return select;
	}

	public static (scoreManager, tut_tapToJump, tut_defeatEnemies) Level() {
		Application.LoadLevel(3);
		GameObject score = new GameObject("Score");
		score.AddComponent<Text>();
		GameObject coins = new GameObject("CoinsHint");
		GameObject jump = new GameObject("JumpHint");
		GameObject enemies = new GameObject("EnemiesHint");
		enemies.AddComponent<Text>().text = "Defeat the enemies!";
		jump.SetActive(false);
		enemies.SetActive(false);
		GameObject tutorial = new GameObject("Tutorial");
		tut_tapToJump tapToJump = tutorial.AddComponent<tut_tapToJump>();
		tapToJump.coinsText = coins;
		tapToJump.jumpText = jump;
		tut_defeatEnemies defeatEnemies = tutorial.AddComponent<tut_defeatEnemies>();
		defeatEnemies.jumpText = jump;
		defeatEnemies.enemiesText = enemies;
		return (score.AddComponent<scoreManager>(), tapToJump, defeatEnemies);
	}

	public static updateTimer LevelComplete(int level, int nextLevelIndex) {
		Application.LoadLevel(level);
		new GameObject("CompleteScreen");
		new GameObject("NewWeapon");
		GameObject loadingScreen = new GameObject("LoadingScreen");
		loadingScreen.SetActive(false);
		GameObject levelComplete = new GameObject("LevelComplete");
		levelComplete.AddComponent<loadLevels>();
		updateTimer complete = levelComplete.AddComponent<updateTimer>();
		complete.timeBegin = 2;
		complete.nextLevelIndex = nextLevelIndex;
		complete.timer = new GameObject("Timer").AddComponent<Text>();
		complete.loadingScreen = loadingScreen;
		return complete;
	}

	// A prefab is an asset, not an object of the scene.
	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject(name);
		// The GameObject constructor adds every object to Engine.scene; removing the prefab keeps
		// it out of Find, the frame loop and the printout, while its Instantiate clones still join
		// the scene.
		Engine.scene.Remove(prefab);
		return prefab;
	}
}
