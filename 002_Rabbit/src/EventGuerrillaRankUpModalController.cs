/*
 * Shows a guerrilla event rank-up. ViewActionPrep reads the event id and the before and after
 * ranks from the option dictionary and looks up both rank names. On appearance the controller
 * loads the event background and both rank images, sets the names, and lists the after rank's
 * rewards as one copied label each.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventGuerrillaRankUpModalController : ModalController {
	public GameImageView backGround;
	public GameImageView beforeRankImageView;
	public GameImageView afterRankImageView;
	public UILabel lblBeforeRank;
	public UILabel lblAfterRank;
	public UIGrid gridReward;
	public GameObject rewardBase;
	private int eventId;
	private int beforeRank;
	private int afterRank;
	private string beforeRankName;
	private string afterRankName;
	public string rewardFormat = "・{0}  {1}";

	protected override void ViewActionPrep() {
		eventId = (int)modalDispOpt.option["event_id"];
		beforeRank = (int)modalDispOpt.option["before_rank"];
		afterRank = (int)modalDispOpt.option["after_rank"];
		beforeRankName = Cache.mst.guerrillaEventRankData[eventId][beforeRank].rankName;
		afterRankName = Cache.mst.guerrillaEventRankData[eventId][afterRank].rankName;
		ViewPreped();
	}

	protected override void ViewActionWillApper() {
		Init();
		base.ViewActionWillApper();
	}

	private void Init() {
		SetLayout();
		SetRank();
		SetRewardText();
	}

	private void SetLayout() {
		// イベント吹き出し
		backGround.LoadEventGuerrillaImage(eventId, 0);
	}
	
	private void SetRank() {
		// ランク画像
		beforeRankImageView.LoadEventGuerrillaImage(eventId, beforeRank);
		afterRankImageView.LoadEventGuerrillaImage(eventId, afterRank);
		
		lblBeforeRank.text = beforeRankName;
		lblAfterRank.text = afterRankName;

	}

	private void SetRewardText() {
		// Only the rewards of the new rank are listed, taken from the same master entry as its
		// name.
		List<ItemApiData> reward = Cache.mst.guerrillaEventRankData[eventId][afterRank].reward;
		// ランク付き王冠報酬
		for(int i = 0; i < reward.Count; i++) {
			GameObject baseObj = UtilComponent.CopyGameObject(rewardBase, gridReward.transform);
			// Each line gives item name then drop unit; for example, a reward named Crown with
			// unit 3 gives ・Crown  3.
			baseObj.GetComponent<UILabel>().text = string.Format(rewardFormat, reward[i].itemName, reward[i].dropUnit);
		}
		gridReward.Reposition();
	}
}
