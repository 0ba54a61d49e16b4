/*
 * Builds the stage selector for a guerrilla event group. MakeLoopContents creates one numbered
 * difficulty label per unlocked stage in a looping strip and rebuilds stageViewList from the
 * copies. InitStageViewList then binds the stage master rows to those views by difficulty label
 * and presses the chosen view's button, which leads into SelectStageOne. SelectStageOne shows the
 * heart cost, asks the optional filter, marks the selected view and refreshes the stage info.
 * Finally the event status toggles the active, not-yet-active and finished object sets. The
 * unlocked list and the filter are stored as fields first, because the later steps read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuerrillaStageGroupDataView : StageGroupDataView
{
	public LoopContents loopContents;
	public Transform	trTabPositon;
	public GameObject	guerrillaStageDifficultyBase;

	public UILabel	LblNeedHeart;

	public UILabel LblGuerrillaRank;
	public GameImageView imageViewRank;

	public CountUpLabel bestScoreLabel;

	public GameObject activeObjects;
	public GameObject anActiveObjects;
	public GameObject finishObjects;

	public GameObject nextBackground;
	public GameObject nextGrayBackground;
	public GameObject nextButtomCover;

	/// <summary>
	/// ゲリラステージ情報を初期化
	/// </summary>
	/// <param name="mstStageGroup">ステージグループ情報</param>
	/// <param name="unlockedStages">解放済みステージ情報リスト</param>
	/// <param name="guerrillaState">ゲリラの開催状態</param>
	/// <param name="funcSelectStage">ステージ選択時の判定処理</param>
	/// <param name="difficulty_label">初期選択する難易度</param>
	public void InitGuerrillaStageSelect(
		MstStageGroupData mstStageGroup,
		List<MstStageData> unlockedStages,
		APP_DEFINE.EVENT.GUERRILLA_STATUS guerrillaState,
		Func<MstStageData, bool> funcSelectStage = null,
		int difficulty_label = 1
		)
	{
		//ステージグループ情報の作成
		this.mstStageGroupData = mstStageGroup;
		//解放済みステージリストを格納
		this.unlockedStages = unlockedStages;
		//ステージ選択時の判定処理、無い場合はnull
		this.funcSelectStage = funcSelectStage;

		StageDataView firstStageView = null;

		// With no group, the stored fields are replaced but no view is built and the status
		// objects keep their previous state.
		if(this.mstStageGroupData == null)
		{
			return;
		}

		//ゲリラ用のLoopContents作成
		this.MakeLoopContents(difficulty_label);

		//ゲリラ用のステージビュー作成
		this.InitStageViewList(firstStageView, difficulty_label, null);

		//最初のステージビューを選択ステージに
		if( firstStageView != null)
		{
			this.SelectStageOne(firstStageView);
			this.selectStageData = firstStageView.mstStageData;
		}

		this.InitStageGroupDataView(mstStageGroup, null, 1, null, false);

		// Each known status shows one of the three object sets. The active status shows the normal
		// next background, and the other two show the gray one with the cover.
		switch(guerrillaState)
		{
		case APP_DEFINE.EVENT.GUERRILLA_STATUS.ACTIVE:
			UtilComponent.SetActive(this.activeObjects,true);
			UtilComponent.SetActive(this.anActiveObjects,false);
			UtilComponent.SetActive(this.finishObjects,false);

			UtilComponent.SetActive(this.nextBackground,true);
			UtilComponent.SetActive(this.nextGrayBackground,false);
			UtilComponent.SetActive(this.nextButtomCover,false);
			break;
		case APP_DEFINE.EVENT.GUERRILLA_STATUS.AN_ACTIVE:
			UtilComponent.SetActive(this.activeObjects,false);
			UtilComponent.SetActive(this.anActiveObjects,true);
			UtilComponent.SetActive(this.finishObjects,false);

			UtilComponent.SetActive(this.nextBackground,false);
			UtilComponent.SetActive(this.nextGrayBackground,true);
			UtilComponent.SetActive(this.nextButtomCover,true);
			break;
		case APP_DEFINE.EVENT.GUERRILLA_STATUS.FINISH:
			UtilComponent.SetActive(this.activeObjects,false);
			UtilComponent.SetActive(this.anActiveObjects,false);
			UtilComponent.SetActive(this.finishObjects,true);

			UtilComponent.SetActive(this.nextBackground,false);
			UtilComponent.SetActive(this.nextGrayBackground,true);
			UtilComponent.SetActive(this.nextButtomCover,true);
			break;
		default:
			// An unknown status is only logged, and all objects keep their previous visibility.
			AppDebug.LogError("guerrillaState:" + guerrillaState);
			break;
		}



	}

	private void MakeLoopContents(int difficulty){
		// When the strip is inactive in the hierarchy nothing is rebuilt, and stageViewList keeps
		// its previous contents.
		if(!loopContents.gameObject.activeInHierarchy) return;
		
		DestoryLabels();

		// タブの位置に合わせる
		loopContents.transform.localPosition = new Vector3(trTabPositon.localPosition.x, loopContents.transform.localPosition.y, trTabPositon.localPosition.z);

		// 解放済みステージ分の難易度ラベルを作成し、ステージビューの配列を作りなおす
		List<LoopContentInfo> contentInfos = new List<LoopContentInfo>();
		List<StageDataView> stageViewList = new List<StageDataView>();
		for(int i = 0, count = unlockedStages.Count; i < count; i++){
			// Each copy is named by its index. These numeric names are what DestoryLabels looks
			// for on the next rebuild.
			GameObject labelObj = UtilComponent.CopyGameObject(guerrillaStageDifficultyBase, loopContents.transform, true, i.ToString());
			UILabel label = labelObj.GetComponent<UILabel>();
			UtilComponent.SetLabel(label, unlockedStages[i].difficulty_label.ToString());
			contentInfos.Add(new LoopContentInfo(labelObj, null));

			StageDataView stageView = labelObj.GetComponent<StageDataView>();
			// Copies without a StageDataView are left out, so the view list can be shorter than
			// the unlocked list.
			if(stageView != null) stageViewList.Add(stageView);
		}

		// 難易度に応じた位置から表示する
		loopContents.firstActiveIdx = difficulty - 1;
		loopContents.Init(contentInfos.ToArray(), null, null);
		this.stageViewList = stageViewList.ToArray();
	}

	/// <summary>ループコンテンツ内の難易度ラベルをすべて削除</summary>
	private void DestoryLabels()
	{
		List<GameObject> childList = UtilComponent.GetAllChildren(loopContents.gameObject);
		foreach (var lable in childList)
		{
			int n;
			// Only numeric names are removed, which leaves the strip's other children in place.
			if(int.TryParse(lable.name, out n))
			{// 数値名なら難易度ラベルなので消す
				UnityEngine.GameObject.Destroy(lable);
			}
		}
	}

	/// <summary>
	/// ステージビューを初期化し、先頭ステージビューを選択する
	/// </summary>
	protected override void InitStageViewList(StageDataView firstStageView, int difficulty_label, GameObject caller)
	{
		IDictionary<int, MstStageData> mStages = new Dictionary<int, MstStageData>();
		// Event groups copy the stages of the event master into a local dictionary. Other groups
		// use the regular stage table as it is.
		if(mstStageGroupData is MstEventStageGroupData)
		{
			var eventStages = Cache.mst.eventStage[mstStageGroupData.stage_group_id];
			foreach(var pair in eventStages)
			{
				if(!mStages.ContainsKey(pair.Key))
				{
					mStages.Add(pair.Key, pair.Value);
				}
				else
				{
					mStages[pair.Key] = pair.Value;
				}
			}
		}
		else
		{
			mStages = Cache.mst.stage[mstStageGroupData.stage_group_id];
		}

		foreach (var mStage in mStages)
		{
			// A stage counts as unlocked only if its master object is in the unlocked list. A null
			// list makes every stage locked.
			bool isUnlocked = (unlockedStages != null && unlockedStages.Contains(mStage.Value));

			// The view slot is difficulty label minus one. A label of 3 goes to slot 2, and labels
			// with no slot are skipped.
			int n = mStage.Value.difficulty_label - 1;
			if(0 <= n && n < stageViewList.Length)
			{// 配置数を超えていない
				// ステージビューデータ初期化処理、ステージのデータと解放可能かどうかの確認
				stageViewList[n].Init(mStage.Value, isUnlocked, SelectStageOne, caller);
				//ステージグループの難易度ラベルとステージの難易度ラベルが一致or初期化時のステージビューが指定されていない場合,firstSlageView格納
				if(mStage.Value.difficulty_label == difficulty_label || firstStageView == null)
					firstStageView = stageViewList[n];
			}
		}
		//ステージのボタンにCallBack;
		if(firstStageView != null)
			firstStageView.OnPushStageButton();
	}

	/// <summary>ステージを選択する</summary>
	/// <param name="stageView">選択したステージのビュー</param>
	protected override void SelectStageOne(StageDataView stageView)
	{
		if (stageView == null)
		{
			return;
		}

		// The heart cost updates even when the filter below then rejects the stage.
		UtilComponent.SetLabel(this.LblNeedHeart, stageView.mstStageData.lost_hp.ToString());

		bool isSelected = true;
		if (this.funcSelectStage != null)
		{
			// When the filter returns false, the current selection and the view states stay
			// unchanged.
			isSelected = this.funcSelectStage(stageView.mstStageData);
		}

		if (!isSelected)
		{
			return;
		}

		this.selectStageData = stageView.mstStageData;
		foreach (var item in this.stageViewList)
		{
			// Exactly one view is flagged as selected, and every view refreshes its display.
			item.isSelected = (item == stageView);
			item.UpdateActiveStatus();
		}

		if (this.selectStageView)
		{
			if (this.gameObject.activeInHierarchy)
			{
				// The info change runs after 0.2 seconds while the object is active, and
				// immediately when it is inactive.
				this.CallbackWaitForSeconds(this.ChangeStageInfo, 0.2f);
			}
			else
			{
				this.ChangeStageInfo();
			}
		}
	}
}
