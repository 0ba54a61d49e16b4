/*
 * Draws a Start button, centered near the bottom of the screen. Clicking it activates the
 * transition object and then hides the button.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
	public EMTransition transition;
	 
	private bool isButtonVisible = true;
	 
	void Awake ()
	{
	}
	 
	void OnGUI ()
	{
		if (isButtonVisible)
		{
			if (GUI.Button(new Rect((Screen.width/2) - 80, Screen.height - 80, 160, 40), "Start"))
			{
				// With no transition assigned, clicking does nothing and the button stays.
				if (transition)
				{
					transition.gameObject.SetActive(true);
					isButtonVisible = false;
				}
			}
		}
	}
}
