/*
 * Result modal for the running mini-game, with two modes chosen by the int option "type". Mode 1
 * shows clear flags and the stored record fetched from the list API. Mode 2 posts the play's score
 * and item counts to the result API and shows the outcome. Each path calls ViewPreped from inside
 * its API callback, so the modal appears only after the data arrives. Tapping the screen first
 * skips the score count-up, and a later tap opens the ending modal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunGameResultModal : ModalController {

	private const string NOT_CLEAR = "[777777FF]NOT CLEAR";
	private const string CLEAR = "[ED5298FF]CLEAR!!";

	private const string COUNT_FORMAT = "{0:#,0}";

	[SerializeField]
	public UILabel lblResultBestScore;
	[SerializeField]
	public CountUpLabel lblResultScoreCount;
	[SerializeField]
	private UILabel lblStatusED01;
	[SerializeField]
	private UILabel lblStatusED02;
	[SerializeField]
	private UILabel lblBestScore;
	[SerializeField]
	private UILabel lblPlayCount;
	[SerializeField]
	private UILabel lblItemCount;
	[SerializeField]
	private UILabel lblSubItemCount;

	[SerializeField]
	private GameObject statusObj;
	[SerializeField]
	private GameObject resultObj;
	[SerializeField]
	private GameObject scoreUpIcon;

	[SerializeField]
	private GameObject successObj;
	[SerializeField]
	private GameObject errorObj;

	protected override void ViewActionPrep () {
		// Options here are cast straight to int, unlike the string parsing in the pause modal. A
		// type other than 1 or 2 does nothing, and ViewPreped is not called.
		var type = (int)(modalDispOpt.option ["type"]);
		switch (type) {
		case 1:
			//初回起動
			UtilComponent.SetActive (statusObj, true);
			SetMessage ();
			GetRunGameScore ();
			break;

		case 2:
			//プレイ結果
			UtilComponent.SetActive (resultObj, true);
			SetRunGameResult ((int)modalDispOpt.option["score"],(int)modalDispOpt.option["item_count"],(int)modalDispOpt.option["sub_item_count"]);

			break;
		default:
			break;
		}
	}

	private void SetMessage(){
		string the1th = string.Empty;
		// Effect ids 2 and 3 are checked in the user key-value store. Each label reads CLEAR when
		// its effect was seen and NOT CLEAR otherwise.
		bool is1th = Cache.kvsUser.IsLookedRunGameClearEffect (2);
		if (is1th) {
			the1th = CLEAR;
		} else {
			the1th = NOT_CLEAR;
		}
		UtilComponent.SetLabel (lblStatusED01, the1th);

		string the2th = string.Empty;
		bool is2th = Cache.kvsUser.IsLookedRunGameClearEffect (3);
		if (is2th) {
			the2th = CLEAR;
		} else {
			the2th = NOT_CLEAR;
		}
		UtilComponent.SetLabel (lblStatusED02, the2th);
	}

	private void SetRunGameResult(int score,int item_count,int sub_item_count){
		IDictionary<dynamic,dynamic> param = new Dictionary<dynamic, dynamic> () {
			{ "score",score },
			{ "item_count",item_count },
			{ "sub_item_count",sub_item_count },
		};
		var apiAccess = new ApiAccess ("event/minigame/run/result/index", param, (access, resultData) => {
			UtilComponent.SetActive(successObj,true);
			UtilComponent.SetActive(errorObj,false);
			AppData action = resultData["action"];

			// The icon is hidden first so it shows only when the server returns score_up_flg equal
			// to 1.
			UtilComponent.SetActive(scoreUpIcon,false);

			if( ((int)action["score_up_flg"] == 1)){
				
				UtilComponent.SetActive(scoreUpIcon,true);
			}

			UtilComponent.SetLabel (lblResultBestScore, string.Format(COUNT_FORMAT,(int)(action["best_score"])));

			// The count-up runs from 0 to the submitted score. While it is active, OnTapScreen
			// skips it instead of moving on.
			lblResultScoreCount.InitCountUp(0,score, null);
			UtilComponent.SetLabel(lblItemCount, item_count.ToString() + "個" );
			UtilComponent.SetLabel(lblSubItemCount, sub_item_count.ToString() + "個" );
			// The local play count grows only on a successful submit, because ErrorResult leaves
			// it alone.
			Cache.kvsUser.runGamePlayCount += 1;
			ViewPreped ();
		}, ErrorResult);
		AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
	}

	/// <summary>
	/// Swaps the success panel for the error panel and still calls ViewPreped so the modal is
	/// shown.
	/// </summary>
	private void ErrorResult (Access access) {
		UtilComponent.SetActive(successObj,false);
		UtilComponent.SetActive(errorObj,true);

		ViewPreped ();
	}

	private void GetRunGameScore(){
		// Values in run_data arrive as strings and are parsed. When run_data is missing, the
		// labels keep their prefab text and ViewPreped still runs.
		var apiAccess = new ApiAccess ("event/minigame/run/list/index", null, (access, resultData) => {
			AppData action = resultData["action"];

			if (action.ContainsKey ("run_data")) {
				UtilComponent.SetLabel (lblBestScore, string.Format(COUNT_FORMAT,int.Parse((string)(action["run_data"]["score"]))));
				UtilComponent.SetLabel (lblPlayCount,string.Format(COUNT_FORMAT,int.Parse((string)(action["run_data"]["play_count"]))) + "回");
				UtilComponent.SetLabel (lblItemCount,string.Format(COUNT_FORMAT,int.Parse((string)(action["run_data"]["item_count"]))) + "個");
				UtilComponent.SetLabel (lblSubItemCount,string.Format(COUNT_FORMAT,int.Parse((string)(action["run_data"]["sub_item_count"]))) + "個");
			}

			ViewPreped ();
		});
		AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
	}

	public void OnTapScreen(){
		if (isProcess) return;
		if(lblResultScoreCount.isActive == true){
			lblResultScoreCount.SkipCountUp ();
		} else {
			ProcessIncrement ();
			ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.RUN_GAME_ENDING, false);
			// The ending type comes from this modal's own options, so the explicit this separates
			// it from the new local of the same name.
			modalDispOpt.option["type"] = this.modalDispOpt.option["endingType"];
			AppMgrs.scene.ShowModal(modalDispOpt,false,true);
		}
	}

	public void OnErrorButton(){
		// Leaves for the run-game title panel, the same move the pause modal's confirm button
		// makes.
		AppMgrs.scene.Next (new RunGameDisplayOption (), new RunGameTitlePanelDisplayOption (), true);
	}

}
