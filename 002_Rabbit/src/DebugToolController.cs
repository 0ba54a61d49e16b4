using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 開発用ツール画面の基底. ファイル選択と、プレハブの複製（OtoBehavior）を持つ.
/// </summary>
public class DebugToolController : OtoBehavior
{
	/// <summary>
	/// パターンごとに最後に選んだファイル
	/// </summary>
	private Dictionary<string, string> lastSelectedPaths = new Dictionary<string, string>();

	/// <summary>
	/// filePattern（例: "*.mid"）に合うファイルを選び、そのパスを callback に渡す.
	/// The files are looked for in Application.persistentDataPath, in name order; each call picks
	/// the one after the previous choice, wrapping round. With no match the path is empty, which
	/// callers treat as cancelled.
	/// </summary>
	public void CallDialog(string filePattern, Action<string> callback)
	{
		string selected = string.Empty;
		string folder = Application.persistentDataPath;
		if (Directory.Exists(folder))
		{
			string[] files = Directory.GetFiles(folder, filePattern);
			Array.Sort(files, StringComparer.Ordinal);
			if (files.Length > 0)
			{
				string last;
				int index = 0;
				if (lastSelectedPaths.TryGetValue(filePattern, out last))
				{
					index = (Array.IndexOf(files, last) + 1) % files.Length;
				}
				selected = files[index];
				lastSelectedPaths[filePattern] = selected;
			}
		}
		Debug.Log("CallDialog:" + filePattern + " -> " + selected);
		if (callback != null)
		{
			callback(selected);
		}
	}
}
