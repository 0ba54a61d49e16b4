/// <summary>
/// Wraps the top data of a loop event and resolves its master rows from the current event, round
/// and stage. It also decides whether the stage and round effects should play.
/// </summary>
public class UserLoopEventData : BaseUserData
{
	private bool isRoundEffectAppeard;

	public LoopEventTopApiData ApiData
	{
		get;
		private set;
	}

	public MstEventExchangeData MstExchangeData => Cache.mst.mstEventExchangeDataWithKeyValue(ApiData.EventId.ToString())[ApiData.NextEventItemId];

	public MstEventLoopListData MstListData => Cache.mst.eventLoopListData[ApiData.EventId][ApiData.NextStageNumber];

	/// <summary>
	/// The effect belongs to the stage before the next one, i.e. the stage just cleared, and the
	/// reward to the previous round.
	/// </summary>
	public MstEventLoopEffectData MstEffectData => Cache.mst.GetLoopEventEffectData(ApiData.EventId, ApiData.Round, ApiData.NextStageNumber - 1);

	public MstEventLoopRoundEffectData MstRoundEffectData => Cache.mst.GetLoopRoundEffectData(ApiData.EventId, ApiData.Round);

	public MstEventLoopRewardData MstRoundRewardData => Cache.mst.GetLoopRewardData(ApiData.EventId, ApiData.Round - 1);

	public UserLoopEventData(AppData _appData)
	{
		ApiData = new LoopEventTopApiData(_appData);
	}

	public bool IsAppearStageEffect()
	{
		bool result = false;
		// The effect is shown only if master data exists and the local store has no record of it
		// being shown for this event, round and stage.
		if (MstEffectData != null && !Cache.kvsLocal.IsLoopEventEffectAppeared(ApiData.EventId, ApiData.Round, ApiData.NextStageNumber - 1))
		{
			result = true;
		}
		return result;
	}

	public bool IsAppearRoundEffect()
	{
		// Once SetRoundEffectAppeared is called, this stays false for the life of the object; the
		// flag is held only in memory.
		if (!isRoundEffectAppeard)
		{
			return ApiData.IsRoundReward;
		}
		return false;
	}

	public int GetRoundEffectAssetBundleId()
	{
		if (MstRoundEffectData != null)
		{
			// Returns 0 when the round has no effect data.
			return MstRoundEffectData.AssetBundleId;
		}
		return 0;
	}

	public void SetRoundEffectAppeared()
	{
		isRoundEffectAppeard = true;
	}
}
