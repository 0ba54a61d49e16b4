/*
 * Shows ranking data for one stage group, switchable by difficulty. Prep reads the option, shows
 * the group view and loads the first stage. GetStageRankingData is blocked while a request is
 * running; it reuses responses cached by stage id and otherwise calls the API. On success the
 * response is cached, the difficulty buttons and colours are updated, the items are built, and
 * ViewPreped runs only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// ライブのスコア情報画面
/// </summary>
public class LiveStageRankingPanelController : BaseRankingPanelController{

	public StageGroupDataView stageGroupDataView;
	public StageDataView stageDataView;

	MstStageData displayingStageData;
	MstStageGroupData stageGroupData;
	Dictionary<int, MstStageData> dictGroupStageList;

	public ButtonAnimationComponent[] buttonList;		// 難易度ボタンリスト
	public UIWidget[] stageColorItems;
	public Color[] stageColorList;
	
	public UILabel lblTopUserRanking;
	public UILabel lblAroundUserRanking;

	/// <summary>
	/// Cache of responses per stage id, recreated on each prep.
	/// </summary>
	Dictionary<int, RankingResponse> rankingResponses;

	bool isApeared = false;

	/// <summary>
	/// Stage being requested; it moves to displayingStageData when the data arrives and is then
	/// cleared.
	/// </summary>
	MstStageData selectStageData;

	protected override void ViewActionPrep()
	{
		this.lblTopUserRanking.SetLabel(MST_MESSAGE.LIVE.USER_RANKING);
		this.lblAroundUserRanking.SetLabel(MST_MESSAGE.LIVE.USER_RANKING);

		isApeared = false;
		this.InitRankingPanel();

		var dispOpt = this.GetOption<LiveStageRankingPanelDisplayOption>();

		this.displayingStageData = dispOpt.dispStageData;
		this.stageGroupData = dispOpt.dispStageGroupData;
		this.dictGroupStageList = dispOpt.dictGroupStageList;

		this.rankingResponses = new Dictionary<int, RankingResponse>();

		if(this.stageGroupDataView != null)
		{
			this.stageGroupDataView.InitStageGroupDataView(this.stageGroupData, null, 1, null);
		}

		this.GetStageRankingData(this.displayingStageData);
	}

	void GetStageRankingData(MstStageData stageData)
	{
		if (this.isProcess)
		{
			return;
		}
		this.ProcessIncrement();

		this.selectStageData = stageData;

		if (this.rankingResponses.ContainsKey(stageData.stage_id))
		{
			this.displayingStageData = this.selectStageData;
			this.selectStageData = null;
			this.SetDifficultButton(this.displayingStageData);
			if (this.stageDataView != null)
			{
				this.stageDataView.Init(this.displayingStageData, true);
			}

			this.StartMakeRankingItem(this.rankingResponses[stageData.stage_id]);
		}
		else
		{
			this.ExecRankingApi(stageData);
		}
	}

	protected virtual void SetDifficultButton(MstStageData stageData) {
		// The difficulty label is 1-based: label 3 selects button index 2 and colour 2; a label
		// outside the colour list leaves colours unchanged.
		int cnt = stageData.difficulty_label - 1;
		for(int i = 0; i < this.buttonList.Length; i++) {
			this.buttonList [i].OnButtonSelect (i == cnt);
		}

		if (cnt < 0 || this.stageColorList.Length <= cnt) {
			return;
		}

		Color c = this.stageColorList [cnt];
		foreach (UIWidget w in this.stageColorItems) {
			UtilComponent.SetWidgetColor(w, c);
		}
	}

	//ランキングのAPI叩く
	protected virtual void ExecRankingApi(MstStageData stageData)
	{
		IDictionary<object, object> requesrtDict = new Dictionary<object, object>();
		requesrtDict.Add ("stage_id", stageData.stage_id);

		//リクエスト作成
		ApiAccess api = new ApiAccess ("stage/ranking/index", requesrtDict, GetAppResult, (access)=>{
			// A failed request releases the busy count and puts the view into its error status.
			if(this.isProcess)
			{
				this.ProcessDecrement();
			}
			this.baseStatus = PrefabBehaviour.BASE_STATUS.ERROR;
		});
		AppMgrs.access.AccessSet(api);
	}

	//APP取得成功時の処理
	protected void GetAppResult(ServerAccess access, AppData appData)
	{
		this.displayingStageData = this.selectStageData;
		this.selectStageData = null;

		this.SetDifficultButton(this.displayingStageData);

		if (this.stageDataView != null)
		{
			this.stageDataView.Init(this.displayingStageData, true);
		}

		this.rankingResponses[this.displayingStageData.stage_id] = new RankingResponse(appData["action"]);

		this.StartMakeRankingItem(this.rankingResponses[this.displayingStageData.stage_id]);

		// ViewPreped runs only after the first successful load.
		if (!isApeared) {
			base.ViewPreped();
			isApeared = true;
		}
	}

	public void OnPushEasy()
	{
		// Keys 1 to 4 are difficulty labels; a label the group lacks throws KeyNotFoundException.
		this.GetStageRankingData(this.dictGroupStageList[1]);
	}

	public void OnPushNormal()
	{
		this.GetStageRankingData(this.dictGroupStageList[2]);
	}

	public void OnPushHard()
	{
		this.GetStageRankingData(this.dictGroupStageList[3]);
	}

	public void OnPushExtra()
	{
		this.GetStageRankingData(this.dictGroupStageList[4]);
	}
}
