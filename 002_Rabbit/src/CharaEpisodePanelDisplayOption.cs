/*
 * Carries the options for opening the character episode panel: the character to show, its episode
 * data, the panel title and the BGM. Callers either pass a user's character, from which the view
 * data is built, or pass ready view data with no user character. The AppData constructor only
 * picks up an optional title and leaves the data fields unset.
 */
using UnityEngine;

public class CharaEpisodePanelDisplayOption : PanelDisplayOption
{
	public ViewCharaData viewCharaData;
	public UserCharaData userCharaData;
	public MstCharaEpisodeData charaEpisodeData;
	private APP_DEFINE.BGM_ID _bgmId = APP_DEFINE.BGM_ID.DEFAULT;
	/// <summary>
	/// Default title, taken from the panel name table, which the AppData constructor keeps when
	/// param has no panel_title key.
	/// </summary>
	private string _panelTitle = MST_MESSAGE.PANEL_NAME_DICT[APP_DEFINE.PANEL_ID.CHARA_EPISODE];

	// ユーザーキャラ用
	public CharaEpisodePanelDisplayOption (
		string panelTitle,
		UserCharaData userCharaData,
		MstCharaEpisodeData charaEpisodeData
	) {
		_panelTitle = panelTitle;
		this.userCharaData = userCharaData;
		// userCharaData must not be null here, since its master data and secret flag are read at
		// once to build the view data.
		viewCharaData = new ViewCharaData( userCharaData.mstChara, userCharaData.isSecret );
		this.charaEpisodeData = charaEpisodeData;
	}

	// シナリオガチャプレゼントでのユーザーでない場合
	public CharaEpisodePanelDisplayOption (
		string panelTitle,
		ViewCharaData viewCharaData,
		MstCharaEpisodeData charaEpisodeData
	) {
		_panelTitle = panelTitle;
		this.userCharaData = null;
		this.viewCharaData = viewCharaData;
		this.charaEpisodeData = charaEpisodeData;
	}

	public CharaEpisodePanelDisplayOption(AppData param) : base(param)
	{
		if(param.ContainsKey("panel_title")) {
			_panelTitle = (string)param["panel_title"];
		}
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get
		{
			return APP_DEFINE.PANEL_ID.CHARA_EPISODE;
		}
	}

	public override string Title
	{
		get
		{
			return _panelTitle;
		}
	}

	public override APP_DEFINE.BGM_ID BgmId
	{
		get
		{
			return _bgmId;
		}
	}

	public void SetBgmID(APP_DEFINE.BGM_ID setBgmId) {
		_bgmId = setBgmId;
	}
}
