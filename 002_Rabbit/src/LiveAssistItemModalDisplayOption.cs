using System;
using System.Collections.Generic;

/// <summary>
/// アシストアイテム選択モーダルの表示オプション. With isGetItemApi the modal first fetches the
/// user's assist items; serverErrorCb runs when that fetch fails.
/// </summary>
public class LiveAssistItemModalDisplayOption : ModalDisplayOption
{
	public LiveAssistItemModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// アシストアイテムをAPIで取得するか
	public bool isGetItemApi { get; set; }

	// 取得失敗時
	public Action serverErrorCb { get; set; }

	// 使用するアシストアイテムの決定
	public Action<List<MstAssistItemData>> actionExec { get; set; }
}
