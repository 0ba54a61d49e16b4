/*
 * Dev tool button that loads nextSceneName through the app manager when clicked, unless isActive
 * is false or the name is empty.
 */
using UnityEngine;

/// <summary>
/// 開発用ツール: 他のシーンへ移るボタン. isActive が偽の間（ダイアログ表示中など）は押しても何もしない.
/// </summary>
public class DebugToolTransitionButtons : MonoBehaviour
{
	/// <summary>移動先のシーン名</summary>
	public string nextSceneName = "Main";

	public bool isActive = true;

	protected virtual void OnClick()
	{
		if (!isActive || string.IsNullOrEmpty(nextSceneName))
		{
			return;
		}
		AppMgrs.app.LoadLevel(nextSceneName, false);
	}
}
