/*
 * Enables the chapter buttons up to the saved count of unlocked chapters (default 1) when the
 * panel appears, and records a clicked chapter for MenuManager.
 */
using UnityEngine;

public class ChapterSelection : MonoBehaviour {
	void OnEnable () {
		int chapter = PlayerPrefs.GetInt (MenuManager.chaptersPassedKEY, 1);
		
		GameObject cont = GameObject.Find("Chapters");
		for (int i=0; i<chapter; i++) {
			cont.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
	}

	public void SelectChapter(int chapID){
		MenuManager.selectedChapter = chapID;
	}
}
