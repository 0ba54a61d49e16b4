/*
 * Sends a JSON API request to the game server, decodes the MessagePack reply and dispatches
 * success, error or quit handling. CreateWWW posts a body with an "action" block (the command plus
 * caller parameters) and a "common" block (token, master revision, device kind and added
 * parameters), with headers carrying the auth key and versions. IsValid fills resultData and
 * Response. OnSuccess updates versions and the DB, handles notices, then runs UpdateData and
 * successAction. ExecuteErrorAction picks the update, maintenance, retry or cancel handling, and
 * ExecuteQuitAction may reboot to the splash screen.
 */
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ServerAccess : Access
{
	protected Action<ServerAccess, AppData> successAction;
	protected Action<ServerAccess, AppData> errorAction;

	/// <summary>
	/// Copied into the "action" block of every request.
	/// </summary>
	private IDictionary<object,object> actionParameters;
	
	/// <summary>
	/// Created on first use by AddCommonParameter and merged into the "common" block.
	/// </summary>
	private IDictionary<object,object> commonParameters;

	// ノーティス表示有無判定
	protected bool isShowNotice;
	
	// ノーティスの結果を保留にするか判定
	//保留している情報はCache.Local.HoldNoticeで参照できます
	protected bool isHoldNotice;

	/// <summary>
	/// When true, time-outs and forced-reboot statuses skip the cancel dialog, and quit only runs
	/// the quit action.
	/// </summary>
	public bool isErrorThrough;
	
	// 電波OFF時のReboot対応を停止する
	protected bool isIgnoreRebootResponse;

	/// <summary>
	/// FileName holds the API command, which is later sent as "cmd". The server path is resolved
	/// only after FileName is set.
	/// </summary>
	public ServerAccess(string path, IDictionary<object,object> actionParameters, System.Action<ServerAccess, AppData> successAction, System.Action<Access> quitAction, System.Action<ServerAccess, AppData> errorAction, bool isShowNotice = true, bool isHoldNotice = false)
	{
		timeOut = APP_DEFINE.ACCESS.TIME_OUT_API;
		rebootWaitTime = APP_DEFINE.ACCESS.REBOOT_WAIT_TIME;

		AccessQuitAction = quitAction;
		FileName = path;

		this.actionParameters = actionParameters;
		this.successAction = successAction;
		this.isShowNotice = isShowNotice;
		this.isHoldNotice = isHoldNotice;
		this.errorAction = errorAction;

		serverPath = APP_DEFINE.ACCESS.GetServerPath(this);
	}

	// サーバーとの通信結果情報
	public AppData resultData { get; private set; }

	// プラットフォームの種類
	protected string deviceKbn {get { return "android"; }}
	
	/// <summary>
	/// サーバーとのレスポンス結果を表します。
	/// </summary>
	public ServerResponse Response { get ; private set; }

	// ロード画面から抜けた際に画面遷移するトークンのセット
	public void AddSaveResponseToken( string token )
	{
		// An empty token adds nothing.
		if( string.IsNullOrEmpty(token) )
			return;
		
		AddCommonParameter( "save_response_token" , token );
	}

	// ロード画面から抜けた際に画面遷移するトークンのセット
	public void AddSaveResponseToken()
	{
		if( string.IsNullOrEmpty(FileName) )
			return;

		// The token is FileName's hash code followed by ten digits of app time in month, day,
		// hour, minute and second order.
		string token = FileName.GetHashCode().ToString()
			         + AppDateTime.Now.ToString("MMddHHmmss");
		
		AddCommonParameter( "save_response_token" , token );
	}

	private void AddCommonParameter( string key , string value )
	{
		// A repeated key overwrites its earlier value.
		commonParameters = commonParameters ?? new SortedDictionary<object,object>();
		commonParameters[key] = value;
	}
	
	#region ServerAccess private/protected methods

	protected override WWW CreateWWW(string url)
	{
		// Response is reset for each request, so values from an earlier attempt don't carry over.
		Response = new ServerResponse();

		Dictionary<string, string> header = CreateRequestHeader();
		Dictionary<object,object> parameter = CreateParameter();

		byte[] data;
		try
		{
			string param = Json.Serialize(parameter);
			data = Encoding.Default.GetBytes(param);

			StringBuilder sb = new StringBuilder("[Http Request Header]");
			foreach (KeyValuePair<string, string> pair in header)
			{
				// The auth key value is masked in the header log.
				string value = pair.Key == "X-AuthKey" ? "***" : pair.Value;
				sb.Append(pair.Key + ":" + value);
			}
			AppDebug.Log(sb.ToString());

			AppDebug.Log("[Http Request Parameter]\n" + param, AppDebug.LogType.Async);
		}
		catch(System.Exception e)
		{
			// Any serialization or logging failure surfaces as AppException FE21101.
			throw new AppException(APP_DEFINE.ERROR.FE21101 , e);
		}
		
		return new WWW(url, data, header);
	}
	
	/// <summary>
	/// HttpRequestのヘッダクラスを生成します。
	/// </summary>
	/// <returns></returns>
	private Dictionary<string, string> CreateRequestHeader()
	{
		Dictionary<string, string> header = new Dictionary<string, string>();
		
		// 認証Keyがローカルに保存していたら認証Keyを追加する
		string authKey = APP_DEFINE.ACCESS.AUTH_KEY;
		// The header is left out until an auth key exists, for example before a login response
		// stores one.
		if ( !string.IsNullOrEmpty(authKey) )
		{
			header.Add("X-AuthKey", authKey );
		}
		
		header.Add("X-AppVersion", APP_DEFINE.APPLICATION.VERSION);
        
		header.Add("X-DisplayVersion", APP_DEFINE.APPLICATION.DISPLAY_VERSION);
        
		return header;
	}
	
	// パラメータを作成する
	protected Dictionary<object,object> CreateParameter()
	{
		string token = GetToken();
        
		Dictionary<object,object> parameter = new Dictionary<object,object> ();
        
		// common.Add throws if an added common parameter reuses token,
		// mst_diff_last_update_mst_revision or device_kbn.
		Dictionary<object,object> common = new Dictionary<object, object>
		{
			{"token"         , token},
			{"mst_diff_last_update_mst_revision", MasterSqlite.Instance.Version},
			{"device_kbn"    , deviceKbn},
		};
		if( commonParameters != null )
		{
			foreach (KeyValuePair<object, object> p in commonParameters)
			{
				common.Add(p.Key, p.Value);
			}
		}
		
		Dictionary<object,object> action = new Dictionary<object, object>
		{
			{ "cmd" , FileName}
		};

		// In the same way, a caller parameter named "cmd" makes Add throw.
		if( actionParameters != null )
		{
			foreach(KeyValuePair<object,object> p in actionParameters)
				action.Add(p.Key, p.Value);
		}
		
		// The body has the shape {"action":{"cmd":FileName,...},"common":{"token":...,...}}.
		parameter.Add("action", action);
		parameter.Add("common", common);
        
		return parameter;
	}
    
	public bool MatchResponseCode(int code)
	{
		// Code is -1 when the server sent no code.
		return Response.Code == code;
	}

	protected override bool IsValid(byte[] bytes)
	{
		try
		{
			// If deserialization throws, Response keeps the empty instance from CreateWWW, so
			// HasStatus stays false during error handling.
			resultData = MsgPackData.Deserialize(bytes);
			AppDebug.LogDump(resultData);
			Response = new ServerResponse(resultData);
			// The bytes are valid only when common.status equals SUCCESS.
			return Response.Success;
		}
		catch(AppException ae)
		{
			SetErrorState(ae);
			return false;
		}
		catch(System.Exception e)
		{
			AppDebug.LogError(e.Message);
			AccessResultStatus = Access.ResultStatus.SystemError;
			return false;
		}
	}

	private void SetErrorState(AppException appException)
	{
		AppError ae = appException.AppError;
		message = string.Format(MESSAGE_DEFINE.ACCESS.APP_ERR_MESSAGE, ae.Message, ae.Code);

		AppDebug.LogError(message);
			
		// This sends ExecuteQuitAction down the reboot path unless the reboot response is ignored.
		Response.IsReboot = true;

		// 手動で削除を行わないとcheckErrorReStart処理を行い、Rebootをかけ続けるので表示終了後は削除する
		AppErrorMonoManager.RemoveException(appException);
	}

	protected override void OnSuccess()
	{
		// 共通フィールドに必要なDB更新データが含まれているかチェック
		FileManager.Instance.SetVersion(resultData["common"]);

		FileManager.Instance.UpdateDB(() => {
			// isShowNotice wins over isHoldNotice; when both are false, OnEndSuccess runs
			// directly.
			if (isShowNotice)
			{
				ShowNotice(OnEndSuccess);
			}
			else if (isHoldNotice)
			{
				HoldNotice(OnEndSuccess);
			}
			else
			{
				OnEndSuccess();
			}
		});
	}

	private void OnEndSuccess()
	{
		try
		{
			// Cached user data and server time are refreshed before the callback sees the result.
			UpdateData();

			successAction(this, resultData);
		}
		catch ( System.Exception e )
		{
			// Either branch rethrows: FE21102 after running the quit action, or FE21103 when there
			// is none.
			if ( AccessQuitAction != null )
			{
				AccessQuitAction( this );
				throw new AppException(APP_DEFINE.ERROR.FE21102 , e);
			}
			else
				throw new AppException(APP_DEFINE.ERROR.FE21103 , e);
		}
	}

	protected override void ExecuteErrorAction()
	{
		// The checks run in this order: time-out, missing status, version update, maintenance,
		// then everything else.
		if (IsTimeOut && !isErrorThrough)
		{
			ShowCancelDialog();
		}
		else if (!Response.HasStatus)
		{
			// statusが取得できない場合はErrorActionを実行して終了
			base.ExecuteErrorAction();
		}
		else if (Response.Status == (int)APP_DEFINE.ACCESS.SERVER_STATUS.VERTION)
		{
			// クライアントアプリの更新を促すエラー
			string url = (string)Response.Common["url"];
			// The one-button dialog opens the update URL from common and then reboots the app.
			DialogManager.Show<ButtonStandardDialogController>(true)
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
				.SetMessage(Response.Message, 0)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, args =>
			{
				Application.OpenURL( url );
				AppMgrs.app.Reboot();
			}, 0);
		}
		else if (Response.Status == (int)APP_DEFINE.ACCESS.SERVER_STATUS.MAINTENANCE)
		{
			ExecMaintenance(Response.Message);
		}
		else
		{
			// ノーティスがあればノーティスを優先して表示する
			ShowNotice(() =>
			{
				// The message is computed only after any notices have been shown.
				message = ServerAccess.GetErrorMessage(this);

				// リクエスト毎にforce rebootの有無を変更できる
				if (IsForceReboot() && !isErrorThrough)
				{
					// Retry is turned off before the cancel dialog when the status forces a
					// reboot.
					Response.IsRetry = false;
					ShowCancelDialog();
				}
				else
				{
					// A caller-supplied errorAction replaces the default retry or cancel dialogs.
					if (errorAction != null)
					{
						errorAction(this, resultData);
					}
					else
					{
						if (Response.IsRetry)
							ShowRetryOrCancelDialog();
						else
							ShowCancelDialog();
					}
				}
			});
		}
	}

	// Rebootを行うレスポンスステータス判定
	private bool IsForceReboot()
	{
		// 500 does not reboot. 230, 240, 250 and 260 reboot except for LoginAccess. 400 and any
		// other status reboot. For example, status 240 returns false for LoginAccess but true for
		// any other access.
		switch (Response.Status)
		{
			case 500:
				return false;
			case 230:
			case 240:
			case 250:
			case 260:
				if (this is LoginAccess)
					return false;

				return true;
			case 400:
				return true;
			default: // その他の想定外エラー
				return true;
		}
	}


	protected override void ExecuteQuitAction()
	{
		// The quit action runs and the reboot below is skipped.
		if (isErrorThrough)
		{
			if (AccessQuitAction != null)
			{
				AccessQuitAction(this);
			}
			return;
		}
		// A null Response or a forced-reboot status goes straight to the reboot. Otherwise the
		// quit action runs, and the reboot follows only when IsReboot is set and not ignored.
		if (Response != null && !IsForceReboot())
		{
			if (AccessQuitAction != null)
			{
				AccessQuitAction(this);
			}
			if (isIgnoreRebootResponse || !Response.IsReboot)
			{
				// reboot判定がfalseなら終了
				return;
			}
			//スプラッシュに戻るreboot処理を実行
		}

		// The loader is shown, then RebootToSplash runs after rebootWaitTime.
		AppMgrs.access.ShowLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		AppMgrs.scene.CallbackWaitForSeconds(AppMgrs.app.RebootToSplash , rebootWaitTime);
	}

	// ノーティス通知と通知完了後の処理（遷移）を行う
	public void ShowNotice(Action endAction, List<string> tagList = null, bool tagIsShowList = false)
	{
		// The redirect is optional and stays null when common has none.
		var common = resultData["common"];
		if (common.ContainsKey("notice"))
		{
			AppData notice = resultData["common"]["notice"];
			AppData redirect = null;
			if (common.ContainsKey("redirect"))
			{
				redirect = common["redirect"];
			}
			ShowNotice(notice, redirect, endAction, tagList, tagIsShowList);
		}
		else
		{
			if (endAction != null)
			{
				endAction();
			}
		}
	}
	
	public static void ShowNotice(AppData notice, AppData redirect, Action endAction, List<string> tagList = null, bool tagIsShowList = false)
	{
		tagList = tagList ?? new List<string>();
		
		// Only an array notice opens dialogs through ModalHandler, which receives endAction. A
		// null or non-array notice calls endAction at once.
		if ( notice != null && notice.IsArray )
		{
			tagList = tagList ?? new List<string>();

			ModalHandler mh = new ModalHandler( endAction );
			mh.AddServerNotice( notice , redirect , tagList , tagIsShowList);
			mh.NextDialog();
		}
		else
		{
			// ノーティス情報がなければ次へ
			if (endAction != null)
			{
				endAction();
			}
		}
	}

	/// <summary>
	/// ノーティスを保存してノーティス通知後の処理（遷移）を行う
	/// </summary>
	public void HoldNotice(Action endAction)
	{
		// No dialog is shown here. An array notice and a non-null redirect are stored in kvsLocal,
		// and endAction always runs.
		var common = resultData["common"];
		if (common.ContainsKey("notice"))
		{
			AppData notice = resultData["common"]["notice"];
			if (notice != null && notice.IsArray)
			{
				// ローカルにノーティス情報を保持
				Cache.kvsLocal.HoldNotice = notice;
			}
			if (common.ContainsKey("redirect"))
			{
				AppData redirect = common["redirect"];
				if (redirect != null)
				{
					// ローカルにリダイレクト情報を保持
					Cache.kvsLocal.RedirectData = redirect;
				}
			}
		}
		if (endAction != null)
		{
			endAction();
		}
	}

	/**
	 * サーバーから取得した共有データをキャッシュに更新
	 */
	private void UpdateData()
	{
		// Common is null when the reply had no common block. user_data and server_date_time are
		// each optional.
		if ( Response.Common == null)
			return;
			
		if (Response.Common.ContainsKey ("user_data"))
			Cache.user.UpdateUserData (Response.Common ["user_data"]);
			
		if (Response.Common.ContainsKey ("server_date_time"))
			AppDateTime.ResetAppDateTime((DateTime)Response.Common["server_date_time"]);
	}

	public static string GetErrorMessage(ServerAccess access)
	{
		// An empty message gives the generic network message, and code -1 gives the message alone.
		// Any other code is formatted together with the message, for example message "X" with code
		// 1203.
		if (string.IsNullOrEmpty(access.Response.Message))
		{
			return MESSAGE_DEFINE.ACCESS.NETWORK_ERR_MESSAGE;
		}
		if (access.Response.Code == -1) //後方互換性のため、Codeが-1の場合は「何らかのエラーが発生しています」を付けない
		{
			return access.Response.Message;
		}
		return string.Format(MESSAGE_DEFINE.ERROR.FW.APP_SERVER_ERROR_BASE, access.Response.Message, access.Response.Code);
	}

	public ServerAccess IgnoreRebootResponse(bool isIgnoreRebootResponse = true)
	{
		// Returns this so the call can be chained after construction.
		this.isIgnoreRebootResponse = isIgnoreRebootResponse;
		return this;
	}
	
	#endregion
}
