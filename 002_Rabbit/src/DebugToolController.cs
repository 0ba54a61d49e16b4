using UnityEngine;
using System;

/// <summary>
/// 開発用ツール画面の基底. ファイル選択ダイアログの呼び出しと、プレハブの複製（OtoBehavior）を持つ.
/// </summary>
public class DebugToolController : OtoBehavior
{
	/// <summary>
	/// filePattern（例: "*.mid"）に合うファイルを選ばせ、そのパスを callback に渡す.
	/// A player build has no file dialog, so the choice comes back empty, which callers treat as
	/// cancelled.
	/// </summary>
	public void CallDialog(string filePattern, Action<string> callback)
	{
		Debug.Log("CallDialog:" + filePattern);
		if (callback != null)
		{
			callback(string.Empty);
		}
	}
}
