using UnityEngine;

/// <summary>
/// One line of a story scene; every property casts the row value on each read, so an absent key
/// throws at that read.
/// </summary>
public class MstStoryData
{

	public MstStoryData( AppData appData )
    {
		this.appData = appData;
	}

	public AppData appData
	{
		get;
		protected set;
	}

	/// <summary>
	/// ストーリーID
	/// </summary>
	public int storyId
	{
		get
		{
			return (int)appData[ "story_id" ];
		}
	}

	/// <summary>
	/// シーケンス番号
	/// </summary>
	public int sequenceNo
	{
		get
		{
			return (int)appData[ "sequence_no" ];
		}
	}

	/// <summary>
	/// 表示用シーケンス番号
	/// </summary>
	public string sequenceName
	{
		get
		{
			return (string)appData[ "sequence_name" ];
		}
	}

	/// <summary>
	/// メッセージ表示内容
	/// </summary>
	public string message
	{
		get
		{
			return (string)appData[ "message" ];
		}
	}

	/// <summary>
	/// スキップ利用可能フラグ
	/// </summary>
	public int availableSkipFlg
	{
		get
		{
			return (int)appData[ "available_skip_flg" ];
		}
	}

	/// <summary>
	/// 背景種別
	/// </summary>
	public int bgType
	{
		get
		{
			return (int)appData[ "bg_type" ];
		}
	}

	/// <summary>
	/// 背景リソースID
	/// </summary>
	public int bgResourceId
	{
		get
		{
			return (int)appData[ "bg_resource_id" ];
		}
	}

	/// <summary>
	/// キャストID
	/// </summary>
	public int castId
	{
		get
		{
			return (int)appData[ "cast_id" ];
		}
	}

	/// <summary>
	/// キャスト表情ID
	/// </summary>
	public int castFaceId 
	{
		get 
		{
			return (int)appData[ "cast_face_id" ];
		}
	}

	/// <summary>
	/// キャスト登場エフェクト
	/// </summary>
	public int castEffectIn
	{
		get
		{
			return (int)appData[ "cast_effect_in" ];
		}
	}
	/// <summary>
	/// キャスト退場エフェクト
	/// </summary>
	public int castEffectOut
	{
		get
		{
			return (int)appData[ "cast_effect_out" ];
		}
	}

	/// <summary>
	/// 背景登場エフェクト
	/// </summary>
	public int bgEffectIn
	{
		get
		{
			return (int)appData[ "bg_effect_in" ];
		}
	}
	/// <summary>
	/// 背景退場エフェクト
	/// </summary>
	public int bgEffectOut
	{
		get
		{
			return (int)appData[ "bg_effect_out" ];
		}
	}

	/// <summary>
	/// BGM番号
	/// </summary>
	public int bgMusicNo{
		get{
			return (int)appData[ "bg_music_no" ];
		}
	}

	/// <summary>
	/// アクションパラメータ
	/// </summary>
	public string actionParam
	{
		get
		{
			return (string)appData[ "action_param" ];
		}
	}
}
