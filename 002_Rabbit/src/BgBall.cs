/*
 * Gives the object's Rigidbody one push at start, with a random force from 15 to 25 on X and Y and
 * none on Z.
 */
using UnityEngine;

public class BgBall : ContentsBehaviour {

	float randomRange1 = 15.0f;
	float randomRange2 = 25.0f;

	void Start () {
		GetComponent<Rigidbody> ().AddForce (new Vector3 (Random.Range (randomRange1, randomRange2), Random.Range (randomRange1, randomRange2), 0f));
	}
}
