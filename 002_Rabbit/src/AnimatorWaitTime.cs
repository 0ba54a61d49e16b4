using UnityEngine;

public class AnimatorWaitTime : MonoBehaviour
{

public string keyFloatWaitTime="waitTime";

public Animator myAnimator;
	public float waitTime=0.5f;
	public float minValue=0.0f;
	// Use this for initialization
	void Start () {
		myAnimator.SetFloat(keyFloatWaitTime,waitTime);
	}
	
	// Update is called once per frame
	void Update () {
		// Stops counting once the value has gone below minValue, so the animator's last float is
		// just under minValue.
		if (waitTime<minValue) {
			return;
		}
		waitTime-=Time.deltaTime;
		myAnimator.SetFloat(keyFloatWaitTime,waitTime);

	}
}
