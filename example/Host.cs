// The start, in the host's place: lays the scenes out in code and turns typed commands into clicks, contacts and frames.
using System;
using static System.Console;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public static MenuManager menu;
	public static UIFunctions ui;
	public static GameObject chapters, truck, player;
	/// <summary>
	/// Status lists whichever of these names is found active in the hierarchy, in this order, so
	/// expected status strings follow this order.
	/// </summary>
	static string[] panels = "MenuPanel ChapterPanel MissionPanel Mission1 Mission2 Mission3 Mission4 Mission5 GameOverPanel LevelCompletePanel".Split(' ');

	public static void Main (string[] args) {
		// The optional first argument is the scene index to start in; with none, the menu scene 0
		// is built.
		Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		// Reads commands until input ends; the loop's step prints the status after every line,
		// including lines that threw.
		for (string line; (line = ReadLine()) != null; WriteLine(Status())) {
			// A failing command, such as a non-number argument, a missing child or no box in
			// reach, prints only its message and the loop goes on.
			try { Run(line); } catch (Exception e) { WriteLine(e.Message); }
		}
	}

	public static void Load (int scene) {
		// The builder must be in place before LoadLevel, which clears the scene and calls it to
		// recreate the objects.
		Application.sceneBuilder = Build;
		Application.LoadLevel(scene);
		// One frame runs Start on the new scripts before the first status is printed.
		Application.Frame();
		WriteLine(Status());
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		// Parenting comes before SetActive, so activation is judged against the parent's state;
		// objects made with active false stay asleep until shown.
		if (parent != null) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
	/// <summary>
	/// A sprite is only a name here; Status prints these names to show which image a button
	/// carries.
	/// </summary>
	static Sprite Art (string name) => new Sprite { name = name };

	static void Build (int scene) {
		// Clearing the scene references keeps Status from reporting objects of the scene that was
		// left.
		menu = null;
		truck = player = null;
		if (scene == 0) {
			var canvas = Make("Canvas");
			menu = canvas.AddComponent<MenuManager>();
			ui = canvas.AddComponent<UIFunctions>();
			menu.sounds = Add<AudioSource>("MenuSounds", canvas).gameObject;
			menu.menuPanel = Make("MenuPanel", canvas);
			menu.soundBtnImg = Add<Image>("SoundBtn", menu.menuPanel);
			ui.SteerBtn = Add<Image>("SteerBtn", menu.menuPanel);
			(menu.soundON, menu.soundOFF, ui.steering, ui.buttonSteer, ui.tiltSteer) = (Art("soundON"), Art("soundOFF"), Art("steering"), Art("buttonSteer"), Art("tiltSteer"));
			(ui.moreGamesLink, ui.rateUSLink) = ("https://example.com/more-games", "https://example.com/rate-us");
			chapters = Make("ChapterPanel", canvas, false);
			chapters.AddComponent<ChapterSelection>();
			var list = Make("Chapters", chapters);
			// Both chapter buttons start non-interactable, so Click refuses them until something
			// sets interactable on them.
			Add<Button>("Day", list).interactable = Add<Button>("Night", list).interactable = false;
			menu.missionPanel = Make("MissionPanel", canvas, false);
			var missions = menu.missionPanel.AddComponent<MissionSelection>();
			(missions.lockedImg, missions.unlockedImg) = (Art("locked"), Art("open"));
			list = Make("Missions", menu.missionPanel);
			// Five mission buttons, each with an Image and a Text child; Status reads both, and
			// Click finds them by index under Missions.
			for (int i = 1; i <= 5; i++) {
				var button = Add<Button>("Button" + i, list).gameObject;
				button.AddComponent<Image>().sprite = missions.lockedImg;
				Add<Text>("Text", button);
			}
		} else if (scene < 3) {
			Add<AudioListener>("Main Camera");
			var sounds = Make("Sounds");
			foreach (var s in new[] { "Music", "LevelCompleteSound", "GameOverSound" }) Add<AudioSource>(s, sounds);
			truck = Make("Truck");
			truck.tag = "Player";
			truck.AddComponent<BoxCollider>();
			Add<AudioSource>("Engine", truck);
			var bed = Make("Bed", truck).transform;
			bed.position = new Vector3(0, 1, -2);
			for (int i = 0; i < 6; i++) {
				var box = Add<BoxCollider>("Box", bed.gameObject).transform;
				box.gameObject.tag = "box";
				// Integer division lays the six boxes out two across and three deep: i%2-0.5 gives
				// x -0.5 or 0.5 and i/2-1 gives z -1, 0 or 1, so box 5 sits at bed (0, 1, -2) plus
				// (0.5, 0.5, 1), that is (0.5, 1.5, -1). Set after parenting, they move with the
				// bed.
				box.position = bed.position + new Vector3(i % 2 - 0.5f, 0.5f, i / 2 - 1);
			}
			// The bed transform is the centre the drop command searches around.
			truck.AddComponent<BoxChecker>().location = bed;
			var game = Add<GameManager>("GameManager");
			(game.GameOverPanel, game.levelCompletePanel, game.sounds) = (Make("GameOverPanel", null, false), Make("LevelCompletePanel", null, false), sounds);
			ui = Add<UIFunctions>("UI");
			// One assignment hands the same car controller to both the UI and the game manager.
			ui.rcc = game.rcc = truck.AddComponent<RCCCarControllerV2>();
			var missions = Make("Missions");
			for (int i = 0; i < 5; i++) {
				// All five missions start hidden; mission i+1 starts at x = 100·i, so Mission3
				// starts at (200, 0, 0), and its finish lies 500 further along z.
				var mission = Make("Mission" + (i + 1), missions, false);
				var start = Make("Start", mission).transform;
				start.position = new Vector3(100 * i, 0, 0);
				// With y and w both at 0.7071 the start is a quarter turn about the vertical axis.
				start.rotation = new Quaternion { y = 0.7071f, w = 0.7071f };
				var end = Add<BoxCollider>("Finish", mission).gameObject;
				end.tag = "end";
				end.transform.position = new Vector3(100 * i, 0, 500);
				end.AddComponent<MissionComplete>().LevelCompletePanel = game.levelCompletePanel;
			}
		} else {
			// Any scene index from 3 up builds the runner: a 2D body with the player script and a
			// camera that follows it.
			player = Add<Rigidbody2D>("Player").gameObject;
			player.AddComponent<PlayerScript>();
			Add<camFollow>("Main Camera").player = player;
		}
	}

	public static void Run (string line) {
		var word = line.Split(' ');
		// The second word is a 1-based number; without one it is 0.
		int n = word.Length > 1 ? int.Parse(word[1]) : 0;
		// The scene picks the prefix, so each word maps to one case per scene kind: in scene 2,
		// "drive" becomes "mission drive", and a menu word there falls to the default.
		switch ((Application.loadedLevel == 0 ? "menu " : Application.loadedLevel < 3 ? "mission " : "runner ") + word[0]) {
			case "menu play": menu.menuPanel.SetActive(false); chapters.SetActive(true); break;
			case "menu chapter":
				// Only a visible, interactable chapter button gets selected; the panels switch
				// only then.
				if (!Click("Chapters", n)) break;
				chapters.GetComponent<ChapterSelection>().SelectChapter(n);
				chapters.SetActive(false);
				menu.missionPanel.SetActive(true);
				break;
			case "menu mission": if (Click("Missions", n)) menu.LoadMission(n); break;
			case "menu sound": menu.SoundToggle(); break;
			case "menu steer": ui.SteerToggle(); break;
			case "menu more": ui.moreGames(); break;
			case "menu rate": ui.rateUS(); break;
			case "mission drive": Drive(); break;
			case "mission drop":
				// Takes the first box collider within 2 units of the bed and moves it 5 units
				// down; with no box in range, First throws and Main prints the message.
				Physics.OverlapSphere(truck.GetComponent<BoxChecker>().location.position, 2).First(c => c.gameObject.tag == "box").transform.position += new Vector3(0, -5, 0);
				break;
			case "mission pause": ui.PauseBtn(); break;
			case "mission resume": ui.ResumeBtn(); break;
			case "mission home": ui.Home(); break;
			case "mission next": ui.NextBtn(); break;
			case "mission replay": ui.Replay(); break;
			// The flag holds for the frame that follows and is cleared at its end.
			case "runner tap": Input.mousePressed = true; break;
			default: WriteLine("unknown command: " + line); break;
		}
		// Every command is followed by one frame, so Update sees the input and a newly loaded
		// scene gets its Start calls.
		Application.Frame();
	}

	static bool Click (string list, int n) {
		// n-1 turns the 1-based command number into a child index; a hidden list gives null
		// through ?., while 0 or a number past the last child throws.
		var button = GameObject.Find(list)?.transform.GetChild(n - 1).GetComponent<Button>();
		if (button != null && button.interactable) return true;
		WriteLine(list + " " + n + " is locked or hidden");
		return false;
	}

	// The truck reaches the finish; the trigger goes both ways.
	static void Drive () {
		var rcc = truck.GetComponent<RCCCarControllerV2>();
		var end = GameObject.FindGameObjectWithTag("end");
		// A paused game, a removed controller or a disabled one leaves the truck where it is.
		if (Time.timeScale == 0 || rcc == null || !rcc.enabled) WriteLine("the truck does not move");
		else {
			// With no physics contacts, the truck is moved onto the finish and both objects get
			// OnTriggerEnter with the other's collider.
			truck.transform.position = end.transform.position;
			truck.SendMessage("OnTriggerEnter", end.GetComponent<Collider>());
			end.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
		}
	}

	public static string Status () {
		var s = $"scene {Application.loadedLevel} | time {Time.timeScale} | shown";
		foreach (var p in panels) if (GameObject.Find(p) != null) s += " " + p;
		if (menu != null) {
			// These parts exist only in the menu scene, the one scene where menu is set.
			s += $" | sound {menu.soundBtnImg.sprite.name} | steer {ui.SteerBtn.sprite.name} | chapters open {chapters.transform.GetComponentsInChildren<Button>().Count(b => b.interactable)} | missions";
			// Sprite name and label are joined without a space, giving entries such as "open1".
			foreach (var b in menu.missionPanel.transform.GetComponentsInChildren<Button>()) s += " " + b.GetComponent<Image>().sprite.name + b.GetComponentsInChildren<Text>()[0].text;
		}
		if (truck != null) s += " | truck " + truck.transform.position;
		if (player != null) {
			var body = player.GetComponent<Rigidbody2D>();
			s += $" | player {player.transform.position} velocity {body.velocity} gravity {body.gravityScale} | camera {GameObject.Find("Main Camera").transform.position}";
		}
		return s;
	}
}
