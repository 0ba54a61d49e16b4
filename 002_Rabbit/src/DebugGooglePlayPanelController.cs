/*
 * Debug panel for Google Play Games sign-in. On preparation it logs whether the local user is
 * authenticated and, if so, shows the user's id. The buttons call GooglePlayGameService sign-in
 * with different follow-up handlers, or sign out either through a yes/no confirmation or directly.
 */
using System;
using UnityEngine;
using MiniJSON;
using GooglePlayGames;
using System.Collections;
using System.Collections.Generic;

/*
 * Debug情報パネル
 */
public class DebugGooglePlayPanelController : PanelController
{
	// プロパティ -------------------------
	// UI -------------------------
	public UILabel lblGoogleId;
	// メソッド -------------------------
	/**
	 * 表示直前の準備
	 */
	override protected void ViewActionPrep()
	{
		// Logged through LogError whatever the result; when not authenticated the label keeps
		// whatever text it already had.
		UnityEngine.Debug.LogError(string.Format("Social.localUser.authenticated:::{0}",Social.localUser.authenticated));
		if(Social.localUser.authenticated){
			UtilComponent.SetLabel(this.lblGoogleId, Social.localUser.id);
	    }
	    // 準備OKという事で完了の通知を行う。
		ViewPreped();
	}

	public void GooglePlaySingIn(){
		// Null callback: signs in without any of the follow-up handlers used by the buttons below.
		GooglePlayGameService.GooglePlaySingIn(null);
    }

    public void GooglePlaySingOut()
    {
        var modalOption = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD);
        modalOption.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
        modalOption.option["message"] = "GooglePlayからサインアウトしますか？";
        // Only the yes button signs out and resets the label; the no button's action is empty.
        modalOption.action[BTN_TYPE.DONE] = new ModalBtnOption(
            MESSAGE_DEFINE.BUTTON.YES,
            APP_DEFINE.SE_ID.DONE,
            (ModalDisplayOption _modalDispOpt) =>
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                UtilComponent.SetLabel(this.lblGoogleId, "サインインしていません");
            }
        );
        modalOption.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
            MESSAGE_DEFINE.BUTTON.NO,
            APP_DEFINE.SE_ID.CANCEL,
            (ModalDisplayOption _modalDispOpt) => {}
        );
        AppMgrs.scene.ShowModal(modalOption);
    }

    public void OnSignUp()
	{
		// Each of these buttons signs in first and passes a different GooglePlayGameService
		// handler to run after sign-in.
		GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsLogin);
    }

    public void OnForcingSingUp()
    {
        GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsLoginForcing);
	}

    public void OnInheriting()
    {
        GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsChange);
	}

    public void OnInheritingCheck()
    {
        GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsChangeCheck);
    }

    public void OnRemove()
    {
        // Signs out at once, without the confirmation used by GooglePlaySingOut and without
        // updating lblGoogleId.
        GooglePlayGameService.GooglePlaySingOut(null);
    }

    private void ApiAccess(string apiName, System.Action<ServerAccess, AppData> cbApiSuccess = null)
    {
        IDictionary<object, object> param = new Dictionary<object, object>();

        // google_id is sent only when the local user has a non-empty id; otherwise the request
        // carries no parameters.
        if (!string.IsNullOrEmpty(Social.localUser.id))
        {
            param.Add("google_id", Social.localUser.id);
        }

        ApiAccess apiAccess = new ApiAccess(apiName, param, cbApiSuccess);
        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
}
