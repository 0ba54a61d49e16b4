/*
 * Display option that carries a character and one of its episodes to the debug chat panel with a
 * fixed title; only the panel id and title are overridden here.
 */
using UnityEngine;

public class DebugCharaRabiChatDisplayOption : PanelDisplayOption 
{
	public MstCharaData mstCharaData;
	public MstCharaEpisodeData charaEpisodeData;

	/// <summary>
	/// Returned by Title and not changed anywhere in this class.
	/// </summary>
	private string _panelTitle =  "メンバーエピソード";

	public DebugCharaRabiChatDisplayOption(MstCharaData mstCharaData, MstCharaEpisodeData charaEpisodeData)
	{
		this.mstCharaData = mstCharaData;
		this.charaEpisodeData = charaEpisodeData;
	}

	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			// 本来はSCENARIO用を使いたいが特にヘッダーフッター制御が不要なので
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_CHAT;
		}
	}

	public override string Title
	{
		get
		{
			return _panelTitle;
		}
	}

}
