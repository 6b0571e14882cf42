/*
 * Button handlers shared by the menu and mission scenes: scene navigation, pause and resume
 * through Time.timeScale, cycling the steering mode, and ads. In scene 0, Start shows the saved
 * steering icon and initializes Unity Ads. The static ad helpers fall back from a Unity video ad
 * to an AdMob interstitial when no video is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UIFunctions : MonoBehaviour {

	public Sprite steering,buttonSteer,tiltSteer;
	public UnityEngine.UI.Image SteerBtn;
	public RCCCarControllerV2 rcc;
	public string moreGamesLink;
	public string rateUSLink;

	void Start(){
		if (Application.loadedLevel == 0) {
			if(MenuManager.steer==0){
				SteerBtn.sprite = tiltSteer;
			}
			else if(MenuManager.steer==1){
				SteerBtn.sprite = steering;
			}
			else if(MenuManager.steer==2){
				SteerBtn.sprite= buttonSteer;
			}
			if (Advertisement.isSupported) {
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			}
		}
	}

	public void Home(){
		MenuManager.nextBtnCall = false;
		// A timescale of 0 means the game is paused, so leaving from pause shows an interstitial;
		// the timescale is restored before loading because it carries over into the next scene.
		if(Time.timeScale==0){
			showInterstitialAds();
		}
		Time.timeScale = 1f;
		Application.LoadLevel (0);
	}

	public void NextBtn(){
		// Tells MenuManager.Awake to open the mission panel instead of resetting the selection.
		MenuManager.nextBtnCall = true;
		if(Time.timeScale==0){
			showInterstitialAds();
		}
		Time.timeScale = 1f;
		Application.LoadLevel (0);
	}

	public void Replay(){
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void PauseBtn(){
		AudioSource[] aSources = rcc.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource aSource in aSources){
			aSource.enabled = false;
		}
		rcc.steeringWheelControl=false;
		Time.timeScale = 0f;
	}

	public void ResumeBtn(){
		AudioSource[] aSources = rcc.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource aSource in aSources){
			aSource.enabled = true;
		}
		showInterstitialAds ();
		// Only steering mode 1 turns steering-wheel control back on.
		if (MenuManager.steer == 1) {
			rcc.steeringWheelControl=true;
		}
		Time.timeScale = 1f;
	}

	public void SteerToggle(){
		// Cycles tilt 0, steering 1, buttons 2, then back to 0, saving each step.
		if (MenuManager.steer == 0) {
			MenuManager.steer=1;
			PlayerPrefs.SetInt(MenuManager.steerKEY,MenuManager.steer);
			SteerBtn.sprite = steering;

		} else if (MenuManager.steer == 1) {
			MenuManager.steer=2;
			PlayerPrefs.SetInt(MenuManager.steerKEY,MenuManager.steer);
			SteerBtn.sprite = buttonSteer;
		} else if (MenuManager.steer == 2) {
			MenuManager.steer=0;
			PlayerPrefs.SetInt(MenuManager.steerKEY,MenuManager.steer);
			SteerBtn.sprite = tiltSteer;
		}
	}

	public static void showInterstitialAds(){

		AdmobAd.Instance ().LoadInterstitialAd (true);
		AdmobAd.Instance ().ShowInterstitialAd ();
	}

	public static void showVideoAds(){

		if (Advertisement.IsReady()) {
			Advertisement.Show();
		} else {
			showInterstitialAds();	
		}
	}

	public void moreGames(){
		Application.OpenURL (moreGamesLink);
	}

	public void rateUS(){
		Application.OpenURL (rateUSLink);
	}
}
