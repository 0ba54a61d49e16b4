/*
 * Debug list panel that shows every character in the user cache as a trust-gift row. Each
 * appearance rebuilds charaList from Cache.user.chara and hands it to dataListView, which calls
 * CharaDataViewInitAction for each row to set up the prefab.
 */
using System.Collections.Generic;

public class DebugGiftTrastPanelController : BaseCharaListController
{
	// キャラ情報リスト
	private List<CharaListInfo> charaList;

	// メソッド -------------------------
	/**
	 * 表示準備の前面処理
	 */
	override protected void ViewActionWillApper()
	{
		if (this.charaList == null)
		{
			this.charaList = new List<CharaListInfo>();
		}

		this.dataListView.InitSetting(PREFAB_PATH.PARTS.DEBUG.DEBUG_GIFT_TRAST_CHARA_VIEW, this.CharaDataViewInitAction, this.grid);

		// キャラ情報リストを作成
		this.charaList.Clear();
		// The list is cleared before this refill, so repeated appearances do not duplicate rows.
		foreach (KeyValuePair<string, UserCharaData> stuff in Cache.user.chara)
		{
			CharaListInfo charaListInfo = new CharaListInfo(stuff.Value);
			this.charaList.Add(charaListInfo);
		}

		this.dataListView.InitData(this.charaList);

		ViewDidApper();
	}
	/*
	 * キャラデータリスト初期化コールバック
	 */
	private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
	{
		// The prefab must carry DebugGiftTrastCharaDataView and data must be a CharaListInfo;
		// otherwise the as-casts give null and the next calls throw.
		DebugGiftTrastCharaDataView charaView = prefabComponent as DebugGiftTrastCharaDataView;

		CharaListInfo info = data as CharaListInfo;
		charaView.Init(info.myCharaData);
		charaView.SetInfoLabel(this.currentTabButton.sortType);

		charaView.ViewWillApper ();
	}

}
