/*
 * Tutorial dialog modal. Each time it appears it loads a portrait for actor_id (or the default
 * actor) and sets optional button labels. It also feeds message_list, or a single message, into a
 * DisplayTextList. Done and cancel first advance the text. Only after the list reports all text
 * read does a press run its action, and isDoned blocks any further action until the view appears
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPresidentModalController : ModalController {
	
	public Transform presidentRoot;
	public DisplayTextList displayTextList;
	public ObjectTransitioner transitioner;
	
	private int actorId;
	public UILabel lblButtonDone;
	public UILabel lblButtonCancel;
	
	// ビュー表示直前(基本実装)
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();

		// 表示するIDを決める
		actorId = APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID;
		if(modalDispOpt.option.ContainsKey("actor_id")) actorId = (int)modalDispOpt.option["actor_id"];
		if(modalDispOpt.option.ContainsKey("label_done")) UtilComponent.SetLabel(lblButtonDone, (string)modalDispOpt.option["label_done"]);
		if(modalDispOpt.option.ContainsKey("label_cancel")) UtilComponent.SetLabel(lblButtonCancel, (string)modalDispOpt.option["label_cancel"]);
		
		// 立絵表示
		AdvActorCharaDataView advActorCharaDataView = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, presidentRoot);
		AppDebug.Log("仮id送信", AppDebug.LogType.Todo);
		advActorCharaDataView.Init(actorId);
		advActorCharaDataView.ViewWillApper();
		
		isDoned = false;
		// テキスト再設定
		if(displayTextList != null){
			List<string> messageList = new List<string>();
			// message_list takes precedence over message; with neither key the list passed to
			// InitText is empty.
			if(modalDispOpt.option.ContainsKey("message_list")){
				messageList = (List<string>)modalDispOpt.option["message_list"];
			} else if(modalDispOpt.option.ContainsKey("message")){
				string message = (string)modalDispOpt.option["message"];
				messageList.Add(message);
			}
			isAllTextReaded = false;
			displayTextList.InitText(messageList, AllTextReadEnd);
		}
		if(transitioner != null) transitioner.SetMoveActive();
	}
	
	/// <summary>
	/// Set by AllTextReadEnd, the callback handed to InitText, and reset whenever the text is set
	/// again.
	/// </summary>
	private bool isAllTextReaded = false;

	void AllTextReadEnd(){
		isAllTextReaded = true;
	}

	private bool isDoned = false;
	// 次へ
	public void OnPushedDone(){
		displayTextList.PushNext();
		if(isAllTextReaded && isDoned == false){
			isDoned = true;
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// 直接アクションを叩くとアクションが二重で発生する
			modalDispOpt.action[BTN_TYPE.DONE].Done();
		}
	}
	
	// キャンセル
	public void OnPushedCancel(){
		displayTextList.PushNext();
		if(isAllTextReaded && isDoned == false){
			isDoned = true;
			//アクション呼び出し
			modalDispOpt.action[BTN_TYPE.CANCEL].Done();
			// Unlike the done button, the cancel sound plays after its action runs.
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
		}
	}
}
