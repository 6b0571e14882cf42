/*
 * Runs a mission scene. Start applies the sound setting, logs the screen, activates the child of
 * "Missions" that matches MenuManager.missionLoaded and places the player at that child's first
 * child. The static gameOver flag, set by scripts such as BoxChecker, is polled in Update and
 * leads to GameOver, which stops the car and shows the failure panel. LevelCompleted instead saves
 * progress to PlayerPrefs and shows the completion panel. Both schedule ShowAds half a second
 * later.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static bool levelCompleted;
	public static bool gameOver = false;
	/// <summary>
	/// Makes GameOver's teardown run once, although Update keeps calling it while gameOver stays
	/// true.
	/// </summary>
	bool gameOverEntered = false;
	GameObject myPlayer;
	public GameObject GameOverPanel, levelCompletePanel;
	public RCCCarControllerV2 rcc;
	public GameObject sounds;

	int sound;
	// Use this for initialization
	void Start () {

		sound = PlayerPrefs.GetInt (MenuManager.soundKEY, 1);
		if (sound == 1) {
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = true;
		}
		else{
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
		}

		if (MenuManager.selectedChapter == 1) {
			GoogleAnalytics.instance.LogScreen("Chapter: Daytime, Mission: " + MenuManager.missionLoaded);
		} else {
			GoogleAnalytics.instance.LogScreen("Chapter: NightTime, Mission: " + MenuManager.missionLoaded);
		}
		// Statics survive scene loads, so both flags are reset here for a replayed or next
		// mission.
		gameOver = false;
		levelCompleted = false;
		// missionLoaded counts from 1, so mission 3 activates child index 2.
		GameObject.Find ("Missions").transform.GetChild (MenuManager.missionLoaded - 1).gameObject.SetActive (true);
		myPlayer = GameObject.FindGameObjectWithTag("Player");
		myPlayer.transform.position = GameObject.Find ("Missions").transform.GetChild (MenuManager.missionLoaded - 1).GetChild(0).position;

		if (MenuManager.missionLoaded > 2) {
			myPlayer.transform.rotation = GameObject.Find ("Missions").transform.GetChild (MenuManager.missionLoaded - 1).GetChild (0).rotation;
		}
	}
	
	void Update () {
		if (gameOver) {
			GameOver();
			gameOverEntered=true;
		}
		 
	}

	public void GameOver(){
		// The levelCompleted check keeps a later failure from replacing a finished level.
		if (!gameOverEntered && !levelCompleted) {
			rcc.motorInput = 0f;
			rcc.engineRPM = 0f;
			Destroy (rcc);
			Invoke ("ShowAds", 0.5f);
			gameOverEntered = true;
			sounds.transform.GetChild(2).GetComponent<AudioSource>().Play();
			AudioSource[] aSources = rcc.GetComponentsInChildren<AudioSource>();
			foreach(AudioSource aSource in aSources){
				aSource.enabled = false;
			}
			rcc.steeringWheelControl=false;
			myPlayer.GetComponent<RCCCarControllerV2> ().enabled = false;
			GameOverPanel.SetActive (true);
		}
	}

	public void LevelCompleted(){
		levelCompleted = true;
		rcc.motorInput = 0f;
		rcc.engineRPM = 0f;
		Invoke ("ShowAds", 0.5f);
		rcc.steeringWheelControl=false;
		sounds.transform.GetChild(1).GetComponent<AudioSource>().Play();
				AudioSource[] aSources = rcc.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource aSource in aSources){
			aSource.enabled = false;
		}

		if (MenuManager.selectedChapter == 1) {
			// Saves the next mission as unlocked only if that raises the stored value; finishing
			// day mission 5 stores 6 and unlocks chapter 2.
			if(PlayerPrefs.GetInt(MenuManager.dayMissionsPassedKEY,1)<MenuManager.missionLoaded+1){
			PlayerPrefs.SetInt(MenuManager.dayMissionsPassedKEY,MenuManager.missionLoaded+1);
				if(MenuManager.missionLoaded+1==6){
					PlayerPrefs.SetInt(MenuManager.chaptersPassedKEY,2);
				}
			}
		}
		else{
			Debug.Log(MenuManager.selectedChapter + ": chapter   " + MenuManager.missionLoaded + " passed");
			if(PlayerPrefs.GetInt(MenuManager.nightMissionsPassedKEY,1)<MenuManager.missionLoaded+1){
				PlayerPrefs.SetInt(MenuManager.nightMissionsPassedKEY,MenuManager.missionLoaded+1);
			}
		}

		
		myPlayer.GetComponent<RCCCarControllerV2> ().enabled = false;
		levelCompletePanel.SetActive (true);
	}

	void ShowAds() {
		UIFunctions.showVideoAds();
	}
}
