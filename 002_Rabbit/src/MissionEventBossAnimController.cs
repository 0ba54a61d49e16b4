using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class MissionEventBossAnimController : MonoBehaviour {

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
