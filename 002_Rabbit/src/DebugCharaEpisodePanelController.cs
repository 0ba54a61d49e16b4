/// <summary>
/// デバッグメニューのキャラエピソード一覧のPanelController
/// </summary>

using UnityEngine;

/// <summary>
/// Debug panel that lists one character's episodes. Preparation reads the character from the
/// display option, loads the episode list parts under this panel, and gives them ViewEpisode as the
/// selection callback. Choosing an episode builds a character episode option with the continue BGM
/// and moves to that scene.
/// </summary>
public class DebugCharaEpisodePanelController : PanelController {

	MstCharaData mstCharaData;

	DebugEpisodeListDataView episodeListDataView;

	protected override void ViewActionPrep(){

		// The cast requires the panel to have been opened with a DebugCharaEpisodeDisplayOption.
		mstCharaData = ((DebugCharaEpisodeDisplayOption)panelDispOpt).mstCharaData;

		// エピソード一覧
		episodeListDataView = PrefabBehaviour.Load<DebugEpisodeListDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_EPI, transform);
		episodeListDataView.Init(mstCharaData.charaId, mstCharaData, ViewEpisode);
		episodeListDataView.ViewWillApper();

		// Preparation is reported only after the list has been initialised and shown.
		ViewPreped();
	}

	/// <summary>
	/// 選んだエピソードを開く
	/// </summary>
	void ViewEpisode(MstCharaEpisodeData charaEpisodeData)
	{
		CharaEpisodePanelDisplayOption option = new CharaEpisodePanelDisplayOption(panelDispOpt.Title, new ViewCharaData(mstCharaData), charaEpisodeData);
		option.SetBgmID(APP_DEFINE.BGM_ID.CONTINUE);

		// 戻った時に一覧を押せるようにカバーを外す
		episodeListDataView.ViewCharaEpisodeProcessDecrement();
		AppMgrs.scene.Next(option, false);
	}
}
