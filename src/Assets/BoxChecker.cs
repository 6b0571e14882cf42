/*
 * Counts "box"-tagged colliders within radius 2 of location every physics step and sets
 * GameManager.gameOver when the count is not six; an "end" trigger reports level completion.
 */
using UnityEngine;

public class BoxChecker : MonoBehaviour {
	public Transform location;
	GameManager gm;
	int NumObjsPlaced=6;

	void Awake(){
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void FixedUpdate(){
		Collider[] colliders = Physics.OverlapSphere(location.position,2);
		int counter = 0;
		foreach (Collider c in colliders) {
			if(c.gameObject.tag == "box"){
				counter++;
			}
		}

		if(counter!=NumObjsPlaced){
			GameManager.gameOver = true;
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "end" && !GameManager.gameOver) {
			// Turning off the end collider keeps later entries from completing the level again.
			other.GetComponent<BoxCollider>().enabled=false;
			gm.LevelCompleted();
		}
	}
}
