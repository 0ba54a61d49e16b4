using UnityEngine;

public class OtoLookUp : MonoBehaviour {

	public Transform target;

	public bool isActive;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Faces the target every frame while enabled and a target is set.
		if (isActive && target != null) {
			transform.LookAt (target);
		}
	}
}
