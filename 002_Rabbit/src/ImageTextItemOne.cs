using UnityEngine;

/// <summary>
/// 画像付きテキストリストの1ページ分.
/// 画像・説明文・ページ番号(例: 3/5)を表示する.
/// </summary>
public class ImageTextItemOne : MonoBehaviour
{
	public GameImageView imageView;
	public UILabel lblMessage;
	public UILabel lblPage;

	/// <summary>
	/// ページ番号の設定.
	/// </summary>
	/// <param name="index">1始まりのページ番号.</param>
	/// <param name="max">ページ数.</param>
	public void SetItemIndex(int index, int max)
	{
		UtilComponent.SetLabel(lblPage, string.Format("{0}/{1}", index, max));
	}

	/// <summary>
	/// 画像の読み込み.
	/// </summary>
	public void LoadImageName(string fileName)
	{
		if (imageView == null) return;
		imageView.LoadImageName(fileName);
	}

	/// <summary>
	/// 説明文の設定.
	/// </summary>
	public void SetMessage(string message)
	{
		UtilComponent.SetLabel(lblMessage, message);
	}
}
