/*
 * Tracks the user's progress on one step of a box gacha. UpdateData reads the ids and play count,
 * rebuilds the per-item entries from the step's master list, and derives the total and remaining
 * counts. UpdateContensInfo and UpdateDrawCount then apply later draws, and any of these can set
 * isEnableReset.
 */
using System.Collections.Generic;

public abstract class BaseUserData
{
	public virtual AppData appData => TreeData.Map;

	public BaseUserData()
	{
	}

	public virtual void UpdateData(AppData appData)
	{
	}
}
public class UserEventBoxGachaData : BaseUserData
{
	public int gachaId;

	public int stepId;

	public int drawCount;

	public bool isEnableReset;

	public int remainCount;

	public int totalCount;

	public MstEventBoxGachaStepData gashaBoxData;

	public Dictionary<int, UserEventBoxGachaItemData> dicContentsInfo = new Dictionary<int, UserEventBoxGachaItemData>();

	public UserEventBoxGachaData(AppData appData)
	{
		UpdateData(appData);
	}

	public UserEventBoxGachaData(int gachaId, int stepId)
	{
		this.gachaId = gachaId;
		this.stepId = stepId;
		// With an empty map, the ids set just above are the ones UpdateData uses to find the step.
		UpdateData(TreeData.Map);
	}

	public override void UpdateData(AppData appData)
	{
		appData.GetData("event_box_gacha_id", delegate(AppData val)
		{
			gachaId = val;
		});
		appData.GetData("event_box_gacha_step_id", delegate(AppData val)
		{
			stepId = val;
		});
		appData.GetData("current_play_count", delegate(AppData val)
		{
			drawCount = val;
		});
		isEnableReset = false;
		totalCount = 0;
		// totalCount is cleared first, so calling UpdateData again counts the stock of every item
		// only once. isEnableReset is cleared first and set again only when nothing remains.
		MstEventBoxGachaStepData eventBoxGachaStep = Cache.mst.GetEventBoxGachaStep(gachaId, stepId);
		if (eventBoxGachaStep != null)
		{
			// The entries are rebuilt only when the step exists; otherwise the old entries stay
			// while totalCount stays 0.
			dicContentsInfo.Clear();
			List<MstEventBoxGachaItemData> eventBoxGachaItemList = Cache.mst.GetEventBoxGachaItemList(eventBoxGachaStep.eventBoxGachaDataId);
			foreach (MstEventBoxGachaItemData item in eventBoxGachaItemList)
			{
				totalCount += item.stockCount;
				// A repeated item id still adds its stock to the total, but only its first entry
				// is kept.
				if (!dicContentsInfo.ContainsKey(item.id))
				{
					UserEventBoxGachaItemData value = new UserEventBoxGachaItemData(item);
					dicContentsInfo.Add(item.id, value);
				}
			}
		}
		// E.g. a total stock of 100 with 100 plays leaves 0 remaining, which enables reset.
		remainCount = totalCount - drawCount;
		if (0 >= remainCount)
		{
			isEnableReset = true;
		}
	}

	public void UpdateContensInfo(AppData data)
	{
		foreach (KeyValuePair<object, object> datum in data)
		{
			// Only numeric keys are taken as lineup numbers; other keys in the data are skipped.
			if (int.TryParse((string)datum.Key, out int _lineupNo))
			{
				data.GetData((string)datum.Key, delegate(AppData val)
				{
					int itemDrawCount = val;
					if (dicContentsInfo.ContainsKey(_lineupNo))
					{
						dicContentsInfo[_lineupNo].UpdateData(itemDrawCount);
						UserEventBoxGachaItemData userEventBoxGachaItemData = dicContentsInfo[_lineupNo];
						// Reset also becomes possible when an item marked for reset runs out, even
						// while other stock remains.
						if (userEventBoxGachaItemData.mstData.isReset && 0 >= userEventBoxGachaItemData.remnant)
						{
							isEnableReset = true;
						}
					}
				});
			}
		}
	}

	public void UpdateDrawCount(int count)
	{
		// Draws are added to the running count, and nothing here clears isEnableReset once it is
		// set.
		drawCount += count;
		remainCount = totalCount - drawCount;
		if (0 >= remainCount)
		{
			isEnableReset = true;
		}
	}
}
public class UserEventBoxGachaItemData : BaseUserData
{
	public int lineupNo;

	public int drawCount;

	public MstEventBoxGachaItemData mstData;

	public int remnant
	{
		get
		{
			if (mstData == null)
			{
				// Without master data there is no stock, so nothing remains.
				return 0;
			}
			return mstData.stockCount - drawCount;
		}
	}

	public override AppData appData
	{
		get
		{
			TreeData map = TreeData.Map;
			return map;
		}
	}

	public UserEventBoxGachaItemData(AppData appData)
	{
		UpdateData(appData);
	}

	public UserEventBoxGachaItemData(MstEventBoxGachaItemData _mstData)
	{
		mstData = _mstData;
		lineupNo = mstData.id;
		drawCount = 0;
	}

	public void UpdateData(int count)
	{
		drawCount = count;
	}
}
