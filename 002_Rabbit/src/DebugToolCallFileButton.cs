/*
 * File picker button for the dev tool: a click asks debugController to open a dialog with
 * _filePattern and shows the returned path.
 */
using UnityEngine;

/// <summary>
/// 開発用ツール: ファイル選択ボタン. 押すとファイル選択ダイアログを開き、選んだパスを表示する.
/// </summary>
public class DebugToolCallFileButton : MonoBehaviour
{
	/// <summary>選択できるファイルのパターン（例: "*.mid"）</summary>
	public string _filePattern = "*.*";

	/// <summary>選んだパスの表示</summary>
	public UILabel textFilePath;

	public DebugToolController debugController;

	protected virtual void OnClick()
	{
		// Without a controller the click does nothing.
		if (debugController == null)
		{
			return;
		}
		debugController.CallDialog(_filePattern, (string filePath) =>
		{
			// A null or empty path leaves the previously shown path unchanged.
			if (!string.IsNullOrEmpty(filePath))
			{
				textFilePath.text = filePath;
			}
		});
	}
}
