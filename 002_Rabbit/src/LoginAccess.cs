/*
 * A login API call that, on success, stores the returned auth_key as the key sent in later request
 * headers, then continues with the normal ServerAccess success path.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Statuses 230, 240, 250 and 260 do not force a reboot for this class; see IsForceReboot.
/// </summary>
public class LoginAccess : ServerAccess
{
	public LoginAccess(string path, IDictionary<object,object> parameters, Action<ServerAccess, AppData> successAction, Action<Access> quitAction, Action<ServerAccess, AppData> errorAction)
	: base ( path , parameters , successAction , quitAction , errorAction , true )
	{
		// タイムアウトシーンの指定
		timeOut = APP_DEFINE.ACCESS.TIME_OUT_API;
		rebootWaitTime = APP_DEFINE.ACCESS.REBOOT_WAIT_TIME;
	}
	
	// 実行成功時の処理
	protected override void OnSuccess()
	{

		// レスポンスのアクションフィールドから認証キーを更新する
		APP_DEFINE.ACCESS.AUTH_KEY = (string)resultData["action"]["auth_key"];
		// The key is stored before base.OnSuccess, so the caller's success callback and anything
		// after it already use the new key.
		base.OnSuccess();
	}
}
