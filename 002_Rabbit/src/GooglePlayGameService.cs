/*
 * Static helpers for Google Play Games. Sign-in goes through Unity's Social API. Every server call
 * goes through ApiGpgs, which adds the signed-in user's ID as google_id and queues the request
 * with the Normal loader type. If there is no local user ID, the call is sent without that
 * parameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Google Play ゲームサービス連携.
/// サインインしてから、連携・引き継ぎのAPIを呼ぶ.
/// </summary>
public static class GooglePlayGameService
{
	/// <summary>
	/// サインインする.
	/// サインイン済み、またはサインインに成功したら successAction を実行する.
	/// </summary>
	public static void GooglePlaySingIn(Action successAction)
	{
		// An already authenticated user skips the prompt and gets the callback at once.
		if (Social.localUser.authenticated)
		{
			if (successAction != null) successAction();
			return;
		}
		// On failure successAction is not called.
		Social.localUser.Authenticate((bool success) =>
		{
			if (success && successAction != null)
			{
				successAction();
			}
		});
	}

	/// <summary>
	/// 連携を解除してサインアウトする.
	/// </summary>
	/// <param name="endAction">連携状態(解除後は false)を受け取る.</param>
	public static void GooglePlaySingOut(Action<bool> endAction)
	{
		// Sign-out and the false result happen only inside the success callback of the unlink
		// request.
		ApiGpgs(APP_DEFINE.API.USER_GPGS_REMOVE, null, (ServerAccess access, AppData result) =>
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			if (endAction != null) endAction(false);
		});
	}

	/// <summary>
	/// 連携ログイン.
	/// </summary>
	public static void ApiGpgsLogin()
	{
		ApiGpgsLogin(null);
	}

	/// <summary>
	/// 連携ログイン.
	/// </summary>
	/// <param name="endAction">連携状態(成功時 true)を受け取る.</param>
	public static void ApiGpgsLogin(Action<bool> endAction)
	{
		ApiGpgs(APP_DEFINE.API.USER_GPGS_LOGIN, null, (ServerAccess access, AppData result) =>
		{
			// true is reported only from the success callback.
			if (endAction != null) endAction(true);
		});
	}

	/// <summary>
	/// 連携ログイン(他の端末の連携を上書きする).
	/// </summary>
	public static void ApiGpgsLoginForcing()
	{
		// No callback is passed, so ApiGpgs supplies an empty one.
		ApiGpgs(APP_DEFINE.API.USER_GPGS_LOGIN_FORCING, null, null);
	}

	/// <summary>
	/// 連携済みのアカウントがあるか確認し、引き継ぎを確認する.
	/// </summary>
	public static void ApiGpgsChangeCheck()
	{
		// Yes runs ApiGpgsChange; No does nothing further.
		ApiGpgs(APP_DEFINE.API.USER_GPGS_CHANGE_CHECK, null, (ServerAccess access, AppData result) =>
		{
			DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(MST_MESSAGE.MODEL_CHANGE.GOOGLE_MODEL_CHANGE)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (_) => ApiGpgsChange())
				.SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (_) => { });
		});
	}

	/// <summary>
	/// 連携済みのアカウントをこの端末のUUIDに引き継ぎ、再起動する.
	/// </summary>
	public static void ApiGpgsChange()
	{
		// The account is moved to the uuid read from the key chain.
		IDictionary<object, object> param = new Dictionary<object, object>
		{
			{ "new_uuid", KeyChainAccess.BindGetKeyChainUser("uuid") },
		};
		ApiGpgs(APP_DEFINE.API.USER_GPGS_CHANGE, param, (ServerAccess access, AppData result) =>
		{
			Cache.isStartUpFlg = false;
			AppMgrs.app.Reboot();
		});
	}

	/// <summary>
	/// google_id を付けてAPIを呼ぶ.
	/// </summary>
	private static void ApiGpgs(string apiName, IDictionary<object, object> param, Action<ServerAccess, AppData> successAction)
	{
		// A null param gets a new dictionary; a dictionary passed in by the caller is modified in
		// place when google_id is added.
		param = param ?? new Dictionary<object, object>();
		if (!string.IsNullOrEmpty(Social.localUser.id))
		{
			param["google_id"] = Social.localUser.id;
		}
		// A missing callback is replaced with a no-op, so ApiAccess always receives a delegate.
		ApiAccess api = new ApiAccess(apiName, param, successAction ?? ((ServerAccess a, AppData r) => { }));
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
}
