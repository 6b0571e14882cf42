/*
 * When the Player-tagged object enters this trigger, disables its car controller and shows the
 * level-complete panel.
 */
using UnityEngine;

public class MissionComplete : MonoBehaviour {

	public GameObject LevelCompletePanel;

	void OnTriggerEnter(Collider other){


		if (other.gameObject.tag == "Player") {
			GameObject myPlayer=GameObject.FindGameObjectWithTag("Player");
			myPlayer.GetComponent<RCCCarControllerV2>().enabled=false;
			LevelCompletePanel.SetActive(true);
		}
	}
}
