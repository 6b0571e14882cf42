using UnityEngine;

public class PlayerScript : MonoBehaviour {
	Rigidbody2D rb;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is forced to 5 every frame. Each tap flips the gravity sign.
		rb.velocity = new Vector2 (5, 0);

		//Gravity Change
		if (Input.GetMouseButtonDown(0)) {
			rb.gravityScale=-rb.gravityScale;
		}
	}
}
