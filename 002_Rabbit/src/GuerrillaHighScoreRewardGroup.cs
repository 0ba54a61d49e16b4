/*
 * Builds one reward tier of a guerrilla high-score event: the rank icon, name and required score,
 * a marker for tiers the user has reached, and one reward item per entry in the tier's reward
 * list, laid out by the grid.
 */
using UnityEngine;

public class GuerrillaHighScoreRewardGroup : BaseDataView
{
	public UITable	tblGroup;

	public GameImageView classIcon;
	public UILabel lblClassName;
	public UILabel lblNeedScore;
	public UIGrid	itemGrid;

	public GameObject objReaching;

	public bool isActive;

	public void Init(MstEventGuerrillaRankData mEventGuerrillaRankData, AppData userRankData)
	{
		if (classIcon != null)
		{
			classIcon.LoadImageName(mEventGuerrillaRankData.imagePath, false);
		}

		UtilComponent.SetLabel(lblClassName, mEventGuerrillaRankData.rankName);
		// The score is zero-padded to four digits, so 850 shows as "0850".
		UtilComponent.SetLabel(lblNeedScore, string.Format("必要スコア：{0:d4}", mEventGuerrillaRankData.requireScore));
		// The marker shows when this tier's rank is at or below the user's rank. A tier of rank 2
		// is marked for a user of rank 3 but not for a user of rank 1.
		UtilComponent.SetActive(objReaching, mEventGuerrillaRankData.rank <= (int)userRankData["rank"]);
		// 報酬グリッド初期化
		UtilComponent.DestroyChildren(itemGrid.gameObject);

		foreach (ItemApiData item in mEventGuerrillaRankData.reward)
		{
			GuerrillaHighScoreRewardItem tGuerrillaHighScoreRewardItem = PrefabBehaviour.Load<GuerrillaHighScoreRewardItem>(PREFAB_PATH.PARTS.EVENT.EVENT_GUERRILLA_HIGHSCORE_REWARD_ITEM, itemGrid.transform, "item");
			tGuerrillaHighScoreRewardItem.Init(item);
			tGuerrillaHighScoreRewardItem.ViewWillApper();
		}

		// 表示
		itemGrid.Reposition();
		isActive = true;
	}
}
