// The start, in the engine's place: lays out each scene, runs Awake, Start and each frame's Update,
// loads the level asked for and turns typed lines into the player's clicks and keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Engine {
	/// <summary>
	/// Points at the controller that Load made last, so commands go to the current scene; in
	/// LevelSelection that is the button named 5, the last one made by the loop.
	/// </summary>
	static BtnController hud;
	static GameObject player;
	/// <summary>
	/// Kept in the order of MenuManager indices 2 to 4, since Load fills Menus[i] with menuNames[i
	/// - 2]; Status also uses these names to report which menus are active.
	/// </summary>
	static string[] menuNames = { "PauseMenu", "GameOver", "LevelComplete" };

	/// <summary>
	/// Plays each input line and prints its status, until a script calls Application.Quit or input
	/// ends.
	/// </summary>
	public static void Main () {
		Boot();
		string line;
		while(!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Play(line));
	}

	public static void Boot () {
		// Application.loadedLevel is the index in this array, so GamePlay is 3.
		Application.levels = new[] { "MainMenu", "LevelSelection", "LoadingScene 4", "GamePlay" };
		Application.quit = false;
		Time.timeScale = 1;
		Load("MainMenu");
	}

	/// <summary>
	/// The first word picks a command. A line that is a whole number clicks that level button, and
	/// any other unknown line goes whole to the controller's ButtonControls. Fire presses and
	/// releases the button in one step. Wait 100 runs 100 frames instead of the usual one, and
	/// every command returns the status afterwards, even one that failed.
	/// </summary>
	public static string Play (string line) {
		string[] words = line.Split(' ');
		int frames = 1, number;
		try {
			switch(words[0]) {
			case "Music": hud.btnMusic.isOn = !hud.btnMusic.isOn; break;
			case "Sound": hud.btnSound.isOn = !hud.btnSound.isOn; break;
			case "Fire": hud.Firing(); hud.OnPointerUp(null); break;
			case "Zoom": hud.Zooming(); break;
			case "Escape": Input.keys.Add(KeyCode.Escape); break;
			case "Aim": player.transform.LookAt(GameObject.Find("Soldier " + words[1]).transform); break;
			case "Wait": frames = int.Parse(words[1]); break;
			default:
				if(!int.TryParse(line, out number))
					hud.ButtonControls(line);
				else if(GameObject.Find(line).GetComponent<Button>().interactable)
					GameObject.Find(line).SendMessage("LevelSetting", number);
				else
					Debug.Log("Level " + line + " is locked");
				break;
			}
			// The keys are cleared after each Update, so a typed key counts for one frame only.
			// The inner loop repeats because a loaded scene can request another level at once:
			// LoadingScene 4 requests GamePlay from inside Load, so both scenes load in the same
			// frame.
			for(int i = 0; i < frames; i++) {
				Send("Update");
				Input.keys.Clear();
				while(Application.requested != null)
					Load(Application.requested);
			}
		}
		catch(Exception e) {
			// An exception ends the command, including its remaining frames, and is only logged.
			// GetBaseException unwraps the TargetInvocationException that reflection puts around a
			// script's exception. An unknown name such as Aim 9 fails here with a null reference.
			Debug.Log(e.GetBaseException().Message);
		}
		return Status();
	}

	static void Send (string message) {
		// Iterates over a copy because handlers create and destroy objects. An object destroyed
		// earlier in the same pass stays in the copy, but it tests false and is skipped.
		foreach(GameObject g in GameObject.all.ToArray())
			if(g && g.activeSelf)
				g.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	static string Status () {
		// Example: GamePlay | menus: PauseMenu | time scale 0 | health 99.97 | enemies 3 | field
		// of view 60. Find ignores inactive objects, so only shown menus are listed.
		string status = Application.loadedLevelName + " | menus:" + string.Concat(menuNames.Where(m => GameObject.Find(m)).Select(m => " " + m)) + " | time scale " + Time.timeScale;
		// The player field outlives its scene but tests false once Load destroys it, so the other
		// scenes report only the first three parts.
		if(player)
			status += " | health " + GameObject.Find("Game Manager").GetComponent<GameManager>().PlayerHealth.ToString("0.##") + " | enemies " + GameObject.all.Count(g => g.tag == "Enemy") + " | field of view " + player.GetComponent<Camera>().fieldOfView;
		return status;
	}

	static BtnController Controller (string name) {
		GameObject g = new GameObject(name);
		g.AddComponent<AudioSource>();
		BtnController controller = g.AddComponent<BtnController>();
		controller.btnClick = new AudioClip { name = "click" };
		return controller;
	}

	static void Load (string scene) {
		// Cleared first, so the loop in Play ends unless the new scene's Awake or Start requests
		// another level.
		Application.requested = null;
		Application.loadedLevelName = scene;
		foreach(GameObject g in GameObject.all.ToArray())
			GameObject.Destroy(g);
		if(scene == "MainMenu") {
			hud = Controller("MainMenu");
			hud.btnMusic = new GameObject("Music").AddComponent<Toggle>();
			hud.btnMusic.onValueChanged = hud.ToggleMusic;
			hud.btnSound = new GameObject("Sound").AddComponent<Toggle>();
			hud.btnSound.onValueChanged = hud.ToggleSound;
			GameObject music = new GameObject("MainMenu Music");
			music.AddComponent<MainMenuMusic>();
			music.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		}
		else if(scene == "LevelSelection") {
			for(int i = 1; i <= 5; i++) {
				hud = Controller(i.ToString());
				hud.gameObject.AddComponent<Button>();
			}
		}
		else if(scene == "LoadingScene 4") {
			Application.LoadLevel("GamePlay");
		}
		else {
			player = new GameObject("Player");
			player.tag = "Player";
			player.transform.position = new Vector3(0, 2, 0);
			player.AddComponent<AudioSource>();
			GunHanddle gun = player.AddComponent<GunHanddle>();
			gun.SniperCamera = player.AddComponent<Camera>();
			gun.ShotSound = new AudioClip { name = "shot" };
			MenuManager menus = new GameObject("Menu Manager").AddComponent<MenuManager>();
			// Five slots keep the menu indices matching; slots 0 and 1 stay null, and the three
			// menus start hidden.
			menus.Menus = new GameObject[5];
			for(int i = 2; i < 5; i++) {
				menus.Menus[i] = new GameObject(menuNames[i - 2]);
				menus.Menus[i].SetActive(false);
			}
			new GameObject("Game Manager").AddComponent<GameManager>();
			new GameObject("HoodControl");
			new GameObject("EnemyFire");
			new GameObject("Terrain").AddComponent<Terrain>().height = 1;
			// The third soldier stands beyond 75 units.
			for(int i = 0; i < 3; i++) {
				GameObject soldier = new GameObject("Soldier " + (i + 1));
				soldier.tag = "Enemy";
				// The soldiers stand at (-10, 0, 40), (5, 0, 65) and (20, 0, 90), while the player
				// is at (0, 2, 0).
				soldier.transform.position = new Vector3(i * 15 - 10, 0, 40 + i * 25);
				soldier.AddComponent<Animation>();
				soldier.AddComponent<AudioSource>();
				soldier.AddComponent<SphereCollider>();
				EnemyAI enemy = soldier.AddComponent<EnemyAI>();
				enemy.Myself = soldier.transform;
				enemy.Player = player.transform;
				enemy.Spark = new GameObject("Spark");
			}
			GameObject boat = new GameObject("Boat");
			boat.transform.position = new Vector3(80, 0, 80);
			boat.AddComponent<PiratesAI>().target = player.transform;
			hud = Controller("HUD");
		}
		// Every object gets Awake before any gets Start, and both come only after the whole scene
		// exists, so scripts can find each other in either.
		Send("Awake");
		Send("Start");
	}
}
