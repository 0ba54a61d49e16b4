/*
 * Option classes for the live panels: each fixes a panel id, a title looked up by that id, the BGM
 * and back behaviour, and some carry data between panels. Constructors taking AppData rebuild an
 * option from parameters. The deck option can restore MusicInterface from saved break data, the
 * ranking option maps sibling stages by difficulty label, and the result option lists voice files
 * to preload.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ライブ関連の設定クラス　基底
/// </summary>
public class LiveSelectPanelDisplayOption : PanelDisplayOption
{
	public MstStageData	selectStageData;
	
	public LiveSelectPanelDisplayOption()
	{
	}

	public LiveSelectPanelDisplayOption(MstStageData mstStageData)
	{
		this.selectStageData = mstStageData;
	}
	
	/// <summary>
	/// selectStageData stays null unless param is a non-empty map, in which case the map is dumped
	/// to the debug log and parsed into an MstStageData.
	/// </summary>
	public LiveSelectPanelDisplayOption(AppData param) : base(param)
	{
		this.selectStageData = null;
		if(param != null)
		{
			if (param.IsMap)
			{
				if(param.Count > 0)
				{
					AppDebug.Log("SetFrom Param:");
					AppDataDump.DumpData(param);
					
					this.selectStageData = new MstStageData(param);
				}
			}
		}
	}
	
	public override APP_DEFINE.BGM_ID BgmId { get{ return APP_DEFINE.BGM_ID.NONE; } }

	public override string Title { get{ return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }

	public override bool ActiveBackButton { get{ return false; } }

	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_SELECT; } }

	public override bool CanBackFromFileDownload { get { return true; } }	// H265Errorで使っていたから戻れるように
}


/// <summary>
/// ライブ選曲の設定クラス
/// </summary>
public class LiveFriendSelectPanelDisplayOption : PanelDisplayOption
{
	public APP_DEFINE.BGM_ID			setBgmId;
	public bool							isInitPageController;

	/// <summary>
	/// With all defaults: BGM NONE, no page initialisation, and the stage view stays shown on back.
	/// </summary>
	public LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE, bool isInitPageController = false, bool isHideStageViewBackPanel = false)
	{
		this.setBgmId = bgmId;
		this.isInitPageController = isInitPageController;
		this.IsHideStageViewBackPanel = isHideStageViewBackPanel;
	}
	
	public LiveFriendSelectPanelDisplayOption(AppData param) : base(param)
	{
		// Only the hide flag is read from param; isInitPageController stays false.
		if (param.ContainsKey("isHideStageViewBackPanel"))
		{
			this.IsHideStageViewBackPanel = (bool)param["isHideStageViewBackPanel"];
		}
	}

	public override APP_DEFINE.BGM_ID BgmId { get{ return setBgmId; } }

	public override string Title { get{ return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }

	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_FRIEND; } }

	public override bool HasBackAction { get{ return true; } }

	public override bool CanBackFromFileDownload { get { return true; } }	// H265Errorで使っていたから戻れるように
	
	public bool IsHideStageViewBackPanel { get; private set; }
}


/// <summary>
/// ライブデッキ選択の設定クラス
/// </summary>
public class LiveDeckSelectPanelDisplayOption : PanelDisplayOption
{
	public APP_DEFINE.BGM_ID	setBgmId;

	public LiveDeckSelectPanelDisplayOption(APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE, bool _isFront = true)
	{
		this.setBgmId = bgmId;
	}
	
	public LiveDeckSelectPanelDisplayOption(AppData param) : base(param)
	{
		// With the key present, MusicInterface is reset and filled from the saved break data, then
		// the saved data is reset so the restore happens once.
		if (param.ContainsKey("LoadMusicInterface"))
		{
			MusicBreakData breakData =  Cache.kvsUser.musicBreakData;

			MusicInterface.Instance.ResetMusicInterface();
			MusicInterface.Instance.SetFromBreakData(breakData);
			
			Cache.kvsUser.musicBreakData.Reset();
		}
	}
	
	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_DECK; } }

	public override string Title { get{ return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }



	public override APP_DEFINE.BGM_ID BgmId { get{ return setBgmId; } }


	public override bool CanBackFromFileDownload { get { return true; } }	// H265Errorで使っていたから戻れるように
}


/// <summary>
/// ライブデッキ選択の設定クラス
/// </summary>
public class LiveScenarioDeckSelectPanelDisplayOption : LiveDeckSelectPanelDisplayOption
{
	/// <summary>
	/// The base gets NONE, then setBgmId is overwritten with the argument, so the effective BGM is
	/// the argument.
	/// </summary>
	public LiveScenarioDeckSelectPanelDisplayOption(APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE) : base (APP_DEFINE.BGM_ID.NONE)
	{
		this.setBgmId = bgmId;
	}
	
	public LiveScenarioDeckSelectPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_DECK_SCENARIO; } }

	public override bool CanBackFromFileDownload { get { return true; } }	// H265Errorで使っていたから戻れるように
}


/// <summary>
/// ライブのランキング表示の設定クラス
/// </summary>
public class LiveStageRankingPanelDisplayOption : PanelDisplayOption
{
	public MstStageData	dispStageData;
	public MstStageGroupData	dispStageGroupData;
	public Dictionary<int, MstStageData> dictGroupStageList;	// difficulty_labelがキー
	
	public LiveStageRankingPanelDisplayOption(MstStageData dispStageData) : base()
	{
		this.dispStageData = dispStageData;
		dictGroupStageList = new Dictionary<int, MstStageData>();
		// Collects every stage of the same group keyed by difficulty label; Dictionary.Add throws
		// if two stages share a label.
		this.dispStageGroupData = Cache.mst.stageGroup[this.dispStageData.stage_group_id];
		foreach(System.Collections.Generic.KeyValuePair<int, MstStageData> item in Cache.mst.stage[this.dispStageData.stage_group_id])
		{
			dictGroupStageList.Add(item.Value.difficulty_label, item.Value);
		}
	}

	/// <summary>
	/// This constructor leaves the stage fields and the map unset.
	/// </summary>
	public LiveStageRankingPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override string Title { get{ return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }

	public override APP_DEFINE.BGM_ID BgmId { get{ return APP_DEFINE.BGM_ID.NONE; } }

	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_STAGE_RANKING; } }

	public override bool CanBackFromFileDownload { get { return true; } }	// H265Errorで使っていたから戻れるように
}

/// <summary>
/// ライブの遷移設定
/// </summary>
public class LiveResultPanelDisplayOption : PanelDisplayOption
{
	public LiveResultPanelDisplayOption()
	{
	}

	public LiveResultPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get{ return APP_DEFINE.PANEL_ID.LIVE_RESULT; } }	// バックボタン用

	public override bool HasFooter { get{ return false; } }

	public override bool HasHeader { get{ return false; } }

	public override List<string> PreloadAcbFiles
	{
		get
		{
			List<string> acb = new List<string>();
			// The voice comes from the center character's profile; a character that is not a main
			// character gets an empty list, so nothing is preloaded.
			int voiceId = MusicInterface.Instance.userDeckData.centerCharaData.mstProfile.charaProfileId;
			if (!Cache.mst.charaProfile[voiceId].CheckCharaType(APP_DEFINE.CARD.CHARA_TYPE.MAIN)) {
				return acb;
			}
			acb = Cache.mst.GetGroupingAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT.LIVE_RESULT, voiceId);
			return acb;
		}
	}

}
