/*
 * Display option for the debug episode list panel that carries the chosen character; header and
 * footer are shown and no BGM is set.
 */
using UnityEngine;

public class DebugCharaEpisodeDisplayOption : PanelDisplayOption 
{
	/// <summary>
	/// The character whose episodes are listed; the parameterless constructor leaves it null.
	/// </summary>
	public MstCharaData mstCharaData;

	public DebugCharaEpisodeDisplayOption(MstCharaData mstCharaData)
	{
		this.mstCharaData = mstCharaData;
	}

	public DebugCharaEpisodeDisplayOption()
	{
	}


	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_EPISODE;
		}
	}

	public override APP_DEFINE.BGM_ID BgmId
	{
		get 
		{
			return APP_DEFINE.BGM_ID.NONE;
		}
	}

	public override string Title
	{
		get
		{
			return "エピソード一覧";
		}
	}

	public override bool HasHeader
	{
		get
		{
			return true;
		}
	}

	public override bool HasFooter
	{
		get
		{
			return true;
		}
	}
}
