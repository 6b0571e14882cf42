using UnityEngine;

public class PlayerScript : MonoBehaviour {
	Rigidbody2D rb;
	// Use this for initialization
	void Start () {
		rb = transform.gameObject.GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		rb.velocity = new Vector2 (5, 0);

		//Gravity Change
		if (Input.GetMouseButtonDown(0)) {
			transform.gameObject.GetComponent<Rigidbody2D> ().gravityScale=-transform.gameObject.GetComponent<Rigidbody2D>().gravityScale;
		}
	}
}
