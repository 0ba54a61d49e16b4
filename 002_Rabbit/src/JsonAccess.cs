/*
 * Loads a music JSON resource through the ResourceAccess download path and turns the bytes into an
 * OtoEventData.EventSequence for the caller. Any failure while converting or inside the callback
 * goes to the quit action instead.
 */
using MiniJSON;
using System;
using System.Text;

/// <summary>
///  OtoJsonContainer用のアクセスクラス
/// </summary>
public class JsonAccess : ResourceAccess
{
	System.Action<JsonAccess, OtoEventData.EventSequence> successAction;
	
	/// <summary>
	/// The implicit call to ResourceAccess's protected constructor sets the resource time-out and
	/// caching before SetPath runs here.
	/// </summary>
	public JsonAccess(string path, Action<JsonAccess, OtoEventData.EventSequence> successAction, Action<Access> quitAction = null)
	{
		// ローカルパス名の設定
		SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON, path);
		AccessQuitAction = quitAction;

		this.successAction = successAction;
	}

	/// <summary>
	/// 実行成功時の処理
	/// JsonデータをOtoEventDataのEventSequenceに変換しsuccessActionに返す
	/// </summary>
	protected override void OnSuccess()
	{
		if (successAction == null)
			return;
		
		try
		{
			// The downloaded bytes are read as UTF-8 before extraction.
			string jsonString = Encoding.UTF8.GetString(Result);
			
			// Jsonデータ文字列からイベントシーケンスを生成する
			OtoEventData.EventSequence sequence = OtoJsonContainer.ExtractEventSequenceFromMiniJson(jsonString);
			
			// An exception thrown by the callback itself is also caught below and triggers the
			// quit action.
			successAction(this, sequence);
		}
		catch
		{
			// 何らかのエラーが発生した場合はQuiteを呼ぶ
			// ※ エラーが起こった場合はそこで終了するのがベストと判断
			if (AccessQuitAction != null)
				AccessQuitAction(this);
		}
	}

}
