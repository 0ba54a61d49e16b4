/*
 * Modal that plays a particle effect when it appears. Its start button selects the master scenario
 * story for the story_id option and moves to the adventure page.
 */
using UnityEngine;

public class StoryReleaseMessageModalController : ModalController {
	public ParticleSystem particleCracker;
	private int storyId;
	// ビュー表示準備
	protected override void ViewActionPrep() {
		// 基本実装を使用
		base.ViewActionPrep();
		
		// オプションからパラメータを取得
		if(modalDispOpt.option.ContainsKey("story_id")) storyId = (int)modalDispOpt.option["story_id"];
	}
	
	// ビュー表示直前
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();
		
		// パーティクル開始
		particleCracker.Play();
	}
	
	// はじめるボタン
	public void OnAdventureStart() {
		Cache.storySelectData.mStory = Cache.mst.scenarioStory[storyId];
		// The page transition goes in as the HideModal callback instead of being called straight
		// away.
		AppMgrs.scene.HideModal(false, delegate() {
			
			AppMgrs.scene.Next(new AdventurePageDsiplayOption(), new AdventurePanelDisplayOption(), true);
		});
	}

}
