using UnityEngine;

/// <summary>
/// One turning point of a story with its open and unlock rules kept as raw values, not parsed here.
/// </summary>
public class MstStoryTurningPointData
{

	public MstStoryTurningPointData( AppData appData )
    {
		this.appData = appData;
	}

	public AppData appData
	{
		get;
		protected set;
	}

	/// <summary>
	/// 転機ID
	/// </summary>
	public int turnigId
	{
		get
		{
			return (int)appData[ "turning_id" ];
		}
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
	/// タイトル
	/// </summary>
	public string title
	{
		get
		{
			return (string)appData[ "title" ];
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

	/// <summary>
	/// オープン条件タイプ
	/// </summary>
	public int openType
	{
		get
		{
			return (int)appData[ "open_type" ];
		}
	}

	/// <summary>
	/// オープン条件
	/// </summary>
	public string openCondition
	{
		get
		{
			return (string)appData[ "open_condition" ];
		}
	}

	/// <summary>
	/// アンロックタイプ
	/// </summary>
	public int unlockType
	{
		get
		{
			return (int)appData[ "unlock_type" ];
		}
	}

	/// <summary>
	/// アンロック条件
	/// </summary>
	public string unlockCondition
	{
		get
		{
			return (string)appData[ "unlock_condition" ];
		}
	}
}
