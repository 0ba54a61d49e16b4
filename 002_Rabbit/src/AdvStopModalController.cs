/*
 * Runs the display option's callback, if one is set, when stop is pressed.
 */
using UnityEngine;

public class AdvStopModalController : ModalController
{

	/// <summary>
	/// はじめからボタンをクリック
	/// </summary>
	public void OnStopButton()
	{
		if (modalDispOpt.Callback != null)
		{
			modalDispOpt.Callback();
		}
	}

}
