/*
 * A button for one language choice. It shows the first pink sprite when selected and the second
 * when not, and labels itself with the app's name for its language. Tapping selects it and passes
 * its language to the callback given to Initialize, so Initialize must run first.
 */
using UnityEngine;
using System;
using static APP_DEFINE_LOCALIZE;

public class SwitchLanguageButton : MonoBehaviour
{
	private const string SPRITE_NAME_BUTTON_ON = "btn_pink";
	private const string SPRITE_NAME_BUTTON_OFF = "btn_pink2";
	[SerializeField] private UISprite sprButton = null;
	[SerializeField] private UILabel lblButton = null;
	private LANGUAGE_LOCATE.LANGUAGE_TYPE languageType;
	private Action<LANGUAGE_LOCATE.LANGUAGE_TYPE> onCallback;
		
	private bool isSelect = false;
	
	public void Initialize(LANGUAGE_LOCATE.LANGUAGE_TYPE languageType, Action<LANGUAGE_LOCATE.LANGUAGE_TYPE> onCallback, bool isSelect = false)
	{
		this.languageType = languageType;
		this.onCallback = onCallback;
		this.isSelect = isSelect;
		SetButtonSprite();
		lblButton.text = MST_MESSAGE.LOCALIZE.GetApplicationLanguage(this.languageType);
	}
	
	/// <summary>
	/// Changes only the selected state and sprite; it does not call the callback.
	/// </summary>
	public void Switch(bool isSelect)
	{
		this.isSelect = isSelect;
		SetButtonSprite();
	}

	private void SetButtonSprite()
	{
		this.sprButton.spriteName = isSelect ? SPRITE_NAME_BUTTON_ON : SPRITE_NAME_BUTTON_OFF;
	}

	public void OnSelect()
	{
		Switch(true);
		// The callback has no null check, so Initialize must receive one.
		this.onCallback (this.languageType);
	}


}
