/*
 * Lets the user pick a chat background from six radio-style choices and saves it on Done. The
 * choice is held in backgroundType: ViewActionPrep loads it from Cache.kvsUser, and each Set
 * method replaces it and redraws the markers. Only OnDoneButton writes it back to the cache and
 * runs decideAction. Every marker change goes through ClearButton first, so at most one marker is
 * shown.
 */
using UnityEngine;

/// <summary>
/// チャット背景を設定するダイアログクラス
/// </summary>
public class ChatBackGroundSettingDialogController : BaseDialogController
{
    /// <summary>
    /// Each GameObject field is the selected marker for one background; the labels are the captions
    /// filled in ViewActionPrep.
    /// </summary>
    public GameObject defaultButton;
	public UILabel lblDeault;
	public GameObject autoButton;
	public UILabel lblAuto;
	public UILabel lblTeamSpecial;
    public GameObject i7Button;
    public GameObject triggerButton;
    public GameObject revaleButton;
    public UILabel lblDone;
    public GameObject zoolButton;


	/// <summary>
	/// 背景設定
	/// </summary>
    private APP_DEFINE.RABBIT_CHAT_BACKGROUND backgroundType;
	
	/// <summary>
	/// Prefabへのパスの取得
	/// </summary>
	public override string Path { get { return "Prefabs/Dialog/ChatBackGroundSettingDialog"; } }

	protected override void ViewActionPrep ()
	{
        this.backgroundType = Cache.kvsUser.chatBackgroundSetting;
        UtilComponent.SetLabel(this.lblTitle , MST_MESSAGE.OPTION.BG_SETTING_TITLE);
	    UtilComponent.SetLabel(this.lblDeault , MST_MESSAGE.OPTION.DEFAULT_SETTING);
	    UtilComponent.SetLabel(this.lblAuto , MST_MESSAGE.OPTION.BG_TEAM_DEFAULT);
	    UtilComponent.SetLabel(this.lblTeamSpecial , MST_MESSAGE.OPTION.BG_TEAM_SPECIAL);
	    UtilComponent.SetLabel(this.lblDone , MESSAGE_DEFINE.BUTTON.DONE);
	    this.ClearButton();
	    // Shows the marker for the saved value; a value not listed here leaves every marker off.
	    switch (this.backgroundType) {
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.DEFAULT:
	            UtilComponent.SetActive(this.defaultButton, true);
	            break;
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.AUTO:
	            UtilComponent.SetActive(this.autoButton, true);
	            break;
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.I7:
	            UtilComponent.SetActive(this.i7Button, true);
	            break;
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.TRIGGER:
	            UtilComponent.SetActive(this.triggerButton, true);
	            break;
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.REVALE:
	            UtilComponent.SetActive(this.revaleButton, true);
	            break;
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.ZOOL:
	            UtilComponent.SetActive(this.zoolButton, true);
	            break;
	    }
		ViewPreped ();
	}
    
    /// <summary>
    /// ラジオボタンの状態を全て解除した状態にする
    /// </summary>
    private void ClearButton()
    {
        // Turns off all six markers so that the caller can turn on exactly one.
        UtilComponent.SetActive(this.defaultButton, false);
        UtilComponent.SetActive(this.autoButton, false);
        UtilComponent.SetActive(this.i7Button, false);
        UtilComponent.SetActive(this.triggerButton, false);
        UtilComponent.SetActive(this.revaleButton, false);
        UtilComponent.SetActive(this.zoolButton, false);
    }
    
    /// <summary>
    /// デフォルト背景設定を行う
    /// </summary>
    public void SetDefault()
    {
        // Each setter follows the same order: store the value, clear all markers, then show its
        // own marker. Showing the marker first would be undone by the clear.
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.DEFAULT;
        this.ClearButton();
        UtilComponent.SetActive(this.defaultButton, true);
    }
    
    /// <summary>
    /// オート背景設定を行う
    /// </summary>
    public void SetAuto()
    {
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.AUTO;
        this.ClearButton();
        UtilComponent.SetActive(this.autoButton, true);
    }
    
    /// <summary>
    /// I7背景設定を行う
    /// </summary>
    public void SetI7()
    {
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.I7;
        this.ClearButton();
        UtilComponent.SetActive(this.i7Button, true);
    }
    
    /// <summary>
    /// Triger背景設定を行う
    /// </summary>
    public void SetTrigger()
    {
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.TRIGGER;
        this.ClearButton();
        UtilComponent.SetActive(triggerButton, true);
    }
    
    /// <summary>
    /// Revale背景設定を行う
    /// </summary>
    public void SetRevale()
    {
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.REVALE;
        this.ClearButton();
        UtilComponent.SetActive(revaleButton, true);
    }

    /// <summary>
    /// Zool背景設定を行う
    /// </summary>
    public void SetZool()
    {
        this.backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.ZOOL;
        this.ClearButton();
        UtilComponent.SetActive(this.zoolButton, true);
    }


	/// <summary>
	/// 完了ボタン
	/// </summary>
	public void OnDoneButton()
	{
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
		// The pending value is saved before decideAction runs, so the action already sees the new
		// setting, and the dialog hides afterwards.
		Cache.kvsUser.chatBackgroundSetting = this.backgroundType;
		if (this.decideAction != null) {
			this.decideAction();
		}
		Hide();
	}
}
