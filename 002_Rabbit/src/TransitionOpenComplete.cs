using UnityEngine;

/// <summary>
/// Shows the assigned button once the transition completes.
/// </summary>
public class TransitionOpenComplete : MonoBehaviour
{
	public GameObject button;
	 
	private void OnTransitionComplete ()
	{
		if (button)
		{
			button.SetActive(true);
		}
	}
}
