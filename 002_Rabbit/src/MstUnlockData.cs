/// <summary>
/// Wraps an unlock row whose dest_data, display_condition and unlock_condition columns hold JSON
/// strings. Those three properties deserialize their JSON anew on every access and return null for
/// a null or empty string. isLive and isStory scan the unlock-condition entries for a stage_id or
/// story_id key. eventId, StageId and StoryId take the first matching value and cache it, using
/// int.MinValue to mark a value not yet read.
/// </summary>
public class MstUnlockData
{
    /// <summary>
    /// StageId returns this when no condition entry carries stage_id; InvalidStoryId plays the same
    /// role for StoryId.
    /// </summary>
    public const int InvalidStageId = -1;
    public const int InvalidStoryId = -1;

	/// <summary>
	/// After the first read, each of these holds either a found id or -1.
	/// </summary>
	private int _eventId = int.MinValue;
	private int stageId = int.MinValue;
	private int storyId = int.MinValue;

	public MstUnlockData( AppData appData )
	{
		this.appData = appData;
	}

	public AppData appData
	{
		get;
		private set;
	}

	/// <summary>
	/// アンロックID
	/// </summary>
	public int unlockId{
		get{ return (int)appData[ "unlock_id" ]; }
	}
	
	/// <summary>
	/// 開放時に遷移すべきデータ
	/// </summary>
	public AppData destData{
		get{ 
			// A missing key fails at this indexer; only a null or empty string gives null.
			var json = (string)appData[ "dest_data" ];
			if(string.IsNullOrEmpty(json) == false){
				return MiniJsonData.Deserialize( json );
			}
			return null;
		}
	}

	/// <summary>
	/// 表示条件
	/// </summary>
	public AppData displayCondition{
		get
		{
			var json = (string)appData[ "display_condition" ];
			if(string.IsNullOrEmpty(json) == false){
				return MiniJsonData.Deserialize( json );
			}
			return null;
		}
	}
	
	/// <summary>
	/// アンロック条件
	/// </summary>
	public AppData unlockCondition{
		get{ 
			var json = (string)appData[ "unlock_condition" ];
			if(string.IsNullOrEmpty(json) == false){
				return MiniJsonData.Deserialize( json );
			}
			return null;
		}
	}

	/// <summary>
	/// ライブ開放の書式か
	/// </summary>
	/// <value><c>true</c> if is live; otherwise, <c>false</c>.</value>
	public bool isLive
	{
		get
		{
			// isLive, isStory, StageId, StoryId and eventId check unlockCondition for null before
			// enumerating, since an empty condition string yields null.
			if (unlockCondition != null)
			foreach(AppData data in unlockCondition)
			{
				// unlockCondition is read twice in this getter, so the JSON is deserialized twice
				// per call; the first entry that has stage_id decides the result.
				if (data.ContainsKey("stage_id"))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// ストーリー開放の書式か
	/// </summary>
	/// <value><c>true</c> if is story; otherwise, <c>false</c>.</value>
	public bool isStory 
	{
		get
		{
			if (unlockCondition != null)
			foreach(AppData data in unlockCondition)
			{
				if (data.ContainsKey("story_id"))
				{
					return true;
				}
			}
			return false;
		}
	}

	public int eventId
	{
		get
		{
			if (_eventId == int.MinValue)
			{
				// Set before scanning, so a condition without event_id caches -1 and is not
				// scanned again.
				_eventId = -1;
				if (unlockCondition != null)
				{
					foreach(AppData data in unlockCondition)
					{
						if (data.ContainsKey("event_id"))
						{
							// For example, the condition [{"event_id":12},{"stage_id":4}] gives
							// eventId 12 here and StageId 4 below.
							_eventId = (int)data["event_id"];
							break;
						}
					}
				}
			}

			return _eventId;
		}
	}


	public int StageId
	{
		get
		{
			if (stageId == int.MinValue)
			{
                stageId = InvalidStageId;

                if (unlockCondition != null)
                foreach(AppData data in unlockCondition)
            {
                if (data.ContainsKey("stage_id"))
                {
                    // Only the first entry with stage_id counts; later entries are ignored because
                    // of the break.
                    stageId = (int)data["stage_id"];
                    break;
                    }
                }
            }

            return stageId;
        }
    }


	public int StoryId
	{
		get
		{
			if (storyId == int.MinValue)
			{
                storyId = InvalidStoryId;

                if (unlockCondition != null)
                foreach(AppData data in unlockCondition)
            {
                    if (data.ContainsKey("story_id"))
                    {
						storyId = (int)data["story_id"];
                        break;
                    }
                }
            }

            return storyId;
        }
    }
}
