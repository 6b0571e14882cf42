using UnityEngine;

public class camFollow : MonoBehaviour {
	public GameObject player;
	 
	// Update is called once per frame
	void Update () {
		// Follow only the player's x; y and z stay fixed for a side view.
		transform.position = new Vector3 (player.transform.position.x, 1f, -10f);
	}
}
