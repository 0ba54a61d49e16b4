/// <summary>
/// デバッグメニューのキャラアイコン一覧のPanelController
/// </summary>

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug panel that lists characters from the master cache as icons, filters them by character id,
/// style id or a multi-select modal, and opens an episode panel for a chosen character.
/// </summary>
public class DebugAllCharaIconViewPanelController : PanelController {

	public UIGrid grid;

	public UIScrollView scrollView;

	public UIInput inputCharaNameSearch;

	public UIInput inputId;
	public DataViewListComponent dataListView;
	/// <summary>
	/// The list currently shown; each filter clears and refills it, then CreateUserCharaList
	/// rebuilds the view from it.
	/// </summary>
	private List<MstCharaData> charaDataList = new List<MstCharaData>();

	protected override void ViewActionPrep(){

		foreach (KeyValuePair<int, MstCharaData> mstData in Cache.mst.chara) {
			charaDataList.Add (mstData.Value);
		}
		// キャラ一覧
		CreateUserCharaList ();

		// ViewPreped is passed as the downloader's first callback, with small icons of all
		// characters as the download target.
		ResourceDownLoad();
	}

	/// <summary>
	/// リソースダウンロード
	/// </summary>
	public void ResourceDownLoad()
	{
		// ダウンロード対象を作成
		ResourceDownLoad dl = new ResourceDownLoad (ViewPreped,delegate(Access a) {});
		dl.AddAllChara(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S);

		// データ取得\ダウンロード指示
		AppMgrs.access.AccessKeeperSet(dl, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	void CreateUserCharaList(){

		// リスト表示のセット
		dataListView.InitSetting (PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_ICON, CharaIconView, grid);

		// データをセットしてリストを表示
		dataListView.InitData (charaDataList);
	}
	/// <summary>
	/// Row callback for DataViewListComponent: fills one icon row from its MstCharaData and wires
	/// its tap to TapCharaIcon.
	/// </summary>
	void CharaIconView (PrefabBehaviour prefabComponent, object data)
	{
		MstCharaData mstCharaData = data as MstCharaData;
		DebugAllCharaIconDataView charaIconDataView = prefabComponent as DebugAllCharaIconDataView;

		// キャラ情報設定
		charaIconDataView.Init(mstCharaData);

		// キャラアイコンボタン設定
		charaIconDataView.InitBtn(charaIconDataView.buttonComponent ,TapCharaIcon);

		// 初期表示
		charaIconDataView.ViewWillApper();
	}



	private void TapCharaIcon(BaseDataView baseDataView)
	{
		DebugAllCharaIconDataView defaultCharaIconDataView = (DebugAllCharaIconDataView)baseDataView;

		DebugCharaEpisodeDisplayOption panelDisplayOption = new DebugCharaEpisodeDisplayOption(defaultCharaIconDataView.charaData);
		AppMgrs.scene.Next(panelDisplayOption);
	}
	public void OnCharaIdSearchButton()
	{

		int charaId = 0;
		// An empty input shows a message and leaves the id at 0; any other text must parse as an
		// int.
		if(IsCatchSearchWord(inputId))
		{
			charaId = int.Parse(inputId.label.text);
		}

		// Empty input also reaches here with id 0, so unless 0 is a key, a not-found message
		// follows the input message.
		if(Cache.mst.chara.ContainsKey(charaId))
		{
			// Same check the row's button uses: a character whose style has no episodes gets a
			// message instead of the episode panel.
			if(!Cache.mst.charaEpisode.ContainsKey(Cache.mst.chara[charaId].charaStyleId))
			{
				ShowModal(string.Format("CharaID:{0}には\nエピソードが設定されていません！",charaId));
			}
			else
			{
				DebugCharaEpisodeDisplayOption panelDisplayOption = new DebugCharaEpisodeDisplayOption(Cache.mst.chara[charaId]);
				AppMgrs.scene.Next(panelDisplayOption);
			}


		}
		else
		{
			ShowModal(string.Format("CharaId:{0}のキャラは\n存在しません！",charaId));
		}
	}

	/// <summary>
	/// Filters the list to characters whose style id matches, reading the same input field as the
	/// id search.
	/// </summary>
	public void OnCharaStyleIdSearchButton()
	{
		int charaStyleId = 0;
		if(IsCatchSearchWord(inputId))
		{
			charaStyleId = int.Parse(inputId.label.text);
		}

		if(Cache.mst.charaStyle.ContainsKey(charaStyleId))
		{
			charaDataList.Clear();
			foreach (KeyValuePair<int, MstCharaData> mstData in Cache.mst.chara) {

				if (mstData.Value.charaStyleId == charaStyleId) {
					charaDataList.Add (mstData.Value);
				}

			}
			CreateUserCharaList();
			// Scrolls back to the start because the list contents changed.
			scrollView.ResetPosition();
		}
		else
		{
			ShowModal(string.Format("StyleId:{0}のキャラは\n存在しません！",charaStyleId));
		}
	}

	public void OnCharaSelect()
	{
		//キャラ選択モーダルを開く
		ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.DEBUG_TEAM_SELECT,false);
		option.CharaSelectAction = DisplaySelectedCharaNameIcon;
		AppMgrs.scene.ShowModal(option);
	}

	/// <summary>
	/// Callback from the team select modal; keeps characters whose id is in the returned list, in
	/// master cache order.
	/// </summary>
	private void DisplaySelectedCharaNameIcon(List<int> charaIdList)
	{
		//選択したキャラ名を表示
		charaDataList.Clear();
		foreach (KeyValuePair<int, MstCharaData> mstData in Cache.mst.chara) {

			if (charaIdList.Contains(mstData.Value.charaId)) {
				charaDataList.Add (mstData.Value);
			}
		}
		CreateUserCharaList();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Restores the full list, as built in ViewActionPrep.
	/// </summary>
	public void OnReset()
	{
		charaDataList.Clear();
		foreach (KeyValuePair<int, MstCharaData> mstData in Cache.mst.chara) {
			charaDataList.Add (mstData.Value);
		}
		CreateUserCharaList();
		scrollView.ResetPosition();
	}

	private bool IsCatchSearchWord(UIInput inputLabel)
	{
		// Only an exactly empty string counts as no input; whitespace passes on to int.Parse.
		if(inputLabel.label.text == string.Empty)
		{
			ShowModal("入力してください！");
			return false;
		}
		return true;
	}
	/// <summary>
	/// Shows the text in the message modal through its "message" option key.
	/// </summary>
	private void ShowModal(string text)
	{
		ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL,false);
		option.option["message"] = text;
		AppMgrs.scene.ShowModal(option);
	}
}
