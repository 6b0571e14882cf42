/*
 * On enable, reads the saved count of unlocked missions for the selected chapter and sets every
 * child button of "Missions" to match.
 */
using UnityEngine;

public class MissionSelection : MonoBehaviour {

	public Sprite lockedImg,unlockedImg;

	void OnEnable  () {
		int mission=1;
		if(MenuManager.selectedChapter==1){
			mission = PlayerPrefs.GetInt(MenuManager.dayMissionsPassedKEY,1);
		}
		else{
		Debug.Log("NightMode");
			mission= PlayerPrefs.GetInt(MenuManager.nightMissionsPassedKEY,1);
		}
		GameObject cont = GameObject.Find("Missions");
		for (int i=0; i<cont.transform.childCount; i++) {
			// The saved value counts unlocked missions from 1, so a value of 3 unlocks children 0
			// to 2 labelled 1 to 3 and locks the rest with blank labels.
			if(i<mission){
				cont.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
				cont.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite=unlockedImg;
				cont.transform.GetChild(i).GetChild(0).GetComponent<UnityEngine.UI.Text>().text=(i+1).ToString();
			}
			else{
				cont.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
				cont.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite=lockedImg;
				cont.transform.GetChild(i).GetChild(0).GetComponent<UnityEngine.UI.Text>().text=string.Empty;
			}
		
		}
	}
}
