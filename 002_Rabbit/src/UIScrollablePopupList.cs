using UnityEngine;

/// <summary>
/// 項目が多いときにスクロールして選べるポップアップリスト.
/// 項目・選択値・開閉は UIPopupList のものを使う.
/// </summary>
public class UIScrollablePopupList : UIPopupList
{
}
