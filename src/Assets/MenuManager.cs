/*
 * Main-menu controller holding the PlayerPrefs keys and the static selection state that other
 * scenes read after loading. Awake applies the saved sound setting and counts menu loads. It then
 * either opens the mission panel when arriving from a Next button or resets to chapter 1, mission
 * 1. LoadMission shows an ad, logs the control mode, stores the mission and loads scene 1 for
 * chapter 1 or scene 2 otherwise.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public static string dayMissionsPassedKEY="dayMissionsPassed";
	public static string nightMissionsPassedKEY="nightMissionsPassed";
	public static string chaptersPassedKEY="chaptersPassed";
	public static string steerKEY="steerKEY";
	public static string soundKEY="soundkey";
	public static int missionLoaded=1;
	public static int selectedChapter;
	public static int steer;
	public static int timesPlayed;

	public GameObject sounds;
	public GameObject missionPanel,menuPanel;
	int sound;
	public Sprite soundON,soundOFF;
	public UnityEngine.UI.Image soundBtnImg;
	public static bool nextBtnCall;

	void Awake(){
		GoogleAnalytics.instance.LogScreen ("American Truck: Main Menu");
		// Static, so this counts every menu Awake in the session, not each mission.
		timesPlayed++;
		sound = PlayerPrefs.GetInt (soundKEY, 1);
		if (sound == 1) {
			soundBtnImg.sprite = soundON;
			sounds.SetActive(true);
		}
		else{
			soundBtnImg.sprite = soundOFF;
			sounds.SetActive(false);
		}
		AdmobAd.Instance ().LoadInterstitialAd (true);
		if (nextBtnCall) {
			nextBtnCall=false;
			menuPanel.SetActive(false);
			missionPanel.SetActive(true);
				} else {
			RESET ();
		}
		steer = PlayerPrefs.GetInt (steerKEY, 0);
	}

	void RESET(){
		selectedChapter = 1;
		missionLoaded = 1;
	}

	public void LoadMission(int level){

		// A video ad plays on the first count and every fourth one (4, 8, ...); other counts, such
		// as 3, get an interstitial.
		if (timesPlayed == 1 || timesPlayed % 4 == 0) {
			UIFunctions.showVideoAds();
		} else {
			UIFunctions.showInterstitialAds();
		}
		if (steer == 0) {

			GoogleAnalytics.instance.LogScreen("Tilt Control Selected");
		} else if (steer == 1) {
		
			GoogleAnalytics.instance.LogScreen("Steering Control Selected");
		} else if (steer == 2) {
		
			GoogleAnalytics.instance.LogScreen("Buttons Control Selected");
		}
		missionLoaded = level;
		if (selectedChapter == 1) {
			Application.LoadLevel (1);
		} else {
			Application.LoadLevel (2);
		}
	}

	public void SoundToggle(){
		if (sound == 1) {
			PlayerPrefs.SetInt (soundKEY, 0);
			sound = 0;
			soundBtnImg.sprite = soundOFF;
			sounds.SetActive(false);
		}
		else{
			PlayerPrefs.SetInt (soundKEY, 1);
			sound = 1;
			soundBtnImg.sprite = soundON;
			sounds.SetActive(true);
		}
	}
}
