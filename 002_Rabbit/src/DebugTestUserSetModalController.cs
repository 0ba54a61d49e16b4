using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テストユーザーを登録
/// </summary>
public class DebugTestUserSetModalController : ModalController
{
	/// <summary>
	/// UI：選択中のテストユーザー
	/// </summary>
	[SerializeField]
	private UILabel selectedTestUserLabel;

	/// <summary>
	/// 実行ボタン
	/// </summary>
	public void OnClickExecuteButton()
	{
		// The label text is sent unchanged as "type". Whatever the label shows is the value the
		// server receives.
		string typeText = selectedTestUserLabel.text;

		this.ApiAccess(typeText);
	}

	/// <summary>
	/// API起動
	/// </summary>
	/// <param name="typeText">Type text.</param>
	private void ApiAccess(string typeText)
	{
		IDictionary<object, object> dic = new Dictionary<object, object>(){
			{"type", typeText}
		};

		// The success handler only logs.
		var param = new ApiAccess("test/testuser/index", dic, OnApiSuccess);
		AppMgrs.access.AccessSet(param, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// API成功時
	/// </summary>
	/// <param name="s"></param>
	/// <param name="data"></param>
	private void OnApiSuccess(ServerAccess s, AppData data)
	{
		AppDebug.Log("test/testuser/index成功");
	}
}
