/*
 * Drives the game through Host's Load and Run, as the console would, and checks the Status line,
 * the printed output and the saved PlayerPrefs. The constructor sends console output to a fresh
 * writer and clears the prefs, since xUnit builds a new instance for each test. Static fields of
 * MenuManager are set directly where a test needs a starting value. Play walks the menu to a
 * chapter and, when given a mission number, into that mission.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Host;
using static MenuManager;
using static UnityEngine.PlayerPrefs;

// One class: the scripts and the engine hold static state.
public class GameTests {
	StringWriter output = new();

	public GameTests () {
		Console.SetOut(output);
		// Only the prefs are wiped; static fields such as timesPlayed or steer keep whatever the
		// previous test left in them.
		DeleteAll();
	}

	static void Shows (string text) => Assert.Contains(text, Status());
	void Said (string text) => Assert.Contains(text, output.ToString());
	static GameObject Finish => GameObject.FindGameObjectWithTag("end");

	static void Play (int chapter, int mission = 0) {
		Load(0);
		Run("play");
		Run("chapter " + chapter);
		if (mission > 0) Run("mission " + mission);
	}

	[Fact]
	public void MenuOpens () {
		SetInt(soundKEY, 0);
		SetInt(steerKEY, 1);
		selectedChapter = missionLoaded = 2;
		Load(0);
		Shows("shown MenuPanel | sound soundOFF | steer steering");
		// A fresh menu load with sound saved as 0 is expected to hide the sounds object and put
		// chapter and mission back to 1.
		Assert.Equal((false, 1, 1), (menu.sounds.activeSelf, selectedChapter, missionLoaded));
		selectedChapter = 2;
		// With nextBtnCall set, the menu is expected to open straight on the mission panel and
		// keep the chosen chapter.
		nextBtnCall = true;
		Load(0);
		Shows("shown MissionPanel");
		Assert.Equal(2, selectedChapter);
	}

	[Fact]
	public void Sound () {
		Load(0);
		Run("sound");
		Shows("sound soundOFF");
		Assert.Equal((false, 0), (menu.sounds.activeSelf, GetInt(soundKEY, 1)));
		Run("sound");
		Shows("sound soundON");
		Assert.Equal((true, 1), (menu.sounds.activeSelf, GetInt(soundKEY, 0)));
	}

	[Fact]
	public void Steering () {
		Load(0);
		// Starting from no saved value, three presses are expected to step steer through 1, 2 and
		// 0, each with its sprite.
		foreach (var (steer, sprite) in new[] { (1, "steering"), (2, "buttonSteer"), (0, "tiltSteer") }) {
			Run("steer");
			Shows("steer " + sprite);
			Assert.Equal(steer, GetInt(steerKEY, -1));
		}
	}

	[Fact]
	public void NightOpensAfterDayMissionFive () {
		SetInt(dayMissionsPassedKEY, 5);
		// Five day missions already passed should not open Night after mission 4 is completed,
		// only after mission 5 is.
		Play(1, 4);
		Run("drive");
		Play(2);
		Shows("shown ChapterPanel | sound soundON | steer tiltSteer | chapters open 1");
		Play(1, 5);
		Run("drive");
		Play(2);
		Shows("shown MissionPanel");
	}

	[Fact]
	public void MissionButtons () {
		SetInt(dayMissionsPassedKEY, 3);
		SetInt(chaptersPassedKEY, 2);
		Play(1, 4);
		Shows("scene 0 | time 1 | shown MissionPanel");
		// Three passed day missions give three open buttons, each sprite name followed by its
		// label; the Night chapter shows only the first.
		Shows("missions open1 open2 open3 locked locked");
		Play(2);
		Shows("missions open1 locked locked locked locked");
	}

	[Fact]
	public void MissionScenes () {
		SetInt(chaptersPassedKEY, 2);
		Play(1, 1);
		Shows("scene 1");
		Play(2, 1);
		Shows("scene 2");
	}

	[Fact]
	public void MissionStart () {
		SetInt(dayMissionsPassedKEY, 3);
		SetInt(soundKEY, 0);
		Play(1, 3);
		Shows("shown Mission3 | truck (200, 0, 0)");
		Assert.Equal(0.7071f, truck.transform.rotation.y);
		Assert.False(GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled);
		Play(1, 2);
		Shows("shown Mission2 | truck (100, 0, 0)");
		Assert.Equal(0, truck.transform.rotation.y);
	}

	[Fact]
	public void LevelComplete () {
		Play(1, 1);
		Run("drive");
		Shows("shown Mission1 LevelCompletePanel");
		Play(1);
		Shows("missions open1 open2 locked");
	}

	[Fact]
	public void GameOver () {
		Play(1, 1);
		Run("drop");
		Shows("shown Mission1 GameOverPanel");
		Said("Sound: GameOverSound");
		// The drop is expected to remove the car controller, so a later finish contact neither
		// completes the mission nor raises the passed count.
		Assert.Null(truck.GetComponent<RCCCarControllerV2>());
		truck.SendMessage("OnTriggerEnter", Finish.GetComponent<Collider>());
		Assert.DoesNotContain("LevelCompletePanel", Status());
		Assert.Equal(1, GetInt(dayMissionsPassedKEY, 1));
	}

	[Fact]
	public void FinishTrigger () {
		Play(1, 1);
		// A box reaching the finish must not count; only the truck's collider does.
		Finish.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("box").GetComponent<Collider>());
		Shows("Mission1 | truck");
		Finish.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
		Shows("LevelCompletePanel");
		Assert.False(truck.GetComponent<RCCCarControllerV2>().enabled);
	}

	[Fact]
	public void PauseResume () {
		SetInt(steerKEY, 1);
		Play(1, 1);
		var rcc = truck.GetComponent<RCCCarControllerV2>();
		Run("pause");
		Shows("time 0");
		Run("resume");
		Shows("time 1");
		Assert.True(rcc.steeringWheelControl);
		steer = 0;
		Run("pause");
		Run("resume");
		Assert.False(rcc.steeringWheelControl);
	}

	[Fact]
	public void HomeNextReplay () {
		Play(1, 1);
		Run("replay");
		Shows("scene 1 | time 1 | shown Mission1");
		Run("next");
		Shows("scene 0 | time 1 | shown MissionPanel");
		Run("mission 1");
		Run("pause");
		Run("home");
		Shows("scene 0 | time 1 | shown MenuPanel");
	}

	[Fact]
	public void Links () {
		Load(0);
		Run("more");
		Run("rate");
		Said("Open https://example.com/more-games\nOpen https://example.com/rate-us");
	}

	[Fact]
	public void Runner () {
		Load(3);
		Run("tap");
		// One frame at velocity (5, 0) moves the player 5/50 = 0.1 along x; each tap is expected
		// to flip the sign of gravity.
		Shows("player (0.1, 0, 0) velocity (5, 0) gravity -1");
		Run("tap");
		Shows("gravity 1");
	}

	[Fact]
	public void Camera () {
		Load(3);
		Run("tap");
		Shows("camera (0.1, 1, -10)");
	}

	[Fact]
	public void Ads () {
		timesPlayed = 0;
		// Over four mission starts, the ads are expected to go video, interstitial, interstitial,
		// video.
		foreach (var ad in new[] { "Video", "Interstitial", "Interstitial", "Video" }) {
			Play(1);
			output.GetStringBuilder().Clear();
			Run("mission 1");
			Said(ad + " ad shown");
		}
		// With video ads not initialized, a game over is expected to fall back to an interstitial.
		Advertisement.initialized = false;
		output.GetStringBuilder().Clear();
		Run("drop");
		Said("Interstitial ad shown");
	}
}
