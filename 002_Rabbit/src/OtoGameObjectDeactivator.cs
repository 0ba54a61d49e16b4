/*
 * Switches off a target GameObject, falling back to and remembering this object.
 */
using UnityEngine;
using OtoUtil;

public class OtoGameObjectDeactivator : MonoBehaviour
{
	public GameObject deactiveTarget;

	public void Deactivate()
	{
		if(deactiveTarget == null)
		{
			deactiveTarget = gameObject;
		}

		deactiveTarget.SetActive(false);
	}
}
