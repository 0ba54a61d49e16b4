/*
 * Loads the demo scene by name when the transition reports completion.
 */
using UnityEngine;

public class TransitionCloseComplete : MonoBehaviour
{
	private void OnTransitionStart ()
	{
	}
	 
	private void OnTransitionComplete ()
	{
		Application.LoadLevel("Demo (Change Scene)"); //Change scene to demo
	}
}
