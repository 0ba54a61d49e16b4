/*
 * Shows a selectable character card. Init stores the ids, fills the name and images, and copies
 * the speech and select text lists from master data. OnPushChara toggles the selection, picks
 * random lines and plays the tweens forward or back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionEventCharaView : BaseDataView {

	[Multiline]
	public List<string> charaSpeechWard;

	public UILabel lblSpeech;

	[Multiline]
	public List<string> charaSelectText;

	public UILabel lblSelectText;

	public UILabel lblCharaName;
	public GameImageView charaImageView;
	public GameImageView shadow;
	/// <summary>
	/// Caps which speech line Init shows at first.
	/// </summary>
	private int speechLimitNo;
	public List<UITweener> twList;

	public bool isSelect;

	public int index { get; private set; }
	public int selectId { get; private set; }
	public int charaId { get; private set; }

	public ButtonComponent btnComponent;

	public void Init(int index, int speechLimitNo = 0, int eventId = 0, int charaId = 0, int selectId = 0 , bool isSecret = false){
		this.index = index;
		this.selectId = selectId;

		this.speechLimitNo = speechLimitNo;
		this.charaId = charaId;


		// For an unknown character id, the lists keep their inspector values and only the labels
		// below are filled from them.
		if(Cache.mst.chara.ContainsKey(charaId)){
			UtilComponent.SetLabel(lblCharaName,Cache.mst.charaProfile[Cache.mst.chara[charaId].charaProfileId].name);
			if(charaImageView != null){
				charaImageView.LoadCharaImage(charaId, isSecret);
			}
			if(shadow != null){
				shadow.LoadCharaImage(charaId, isSecret);
				shadow.texture.color = Cache.mst.charaProfile[Cache.mst.chara[charaId].charaProfileId].mainCol;
			}
			// The event id and select id must exist in eventCharaSelect for a known character. The
			// lists are new copies, so changing them leaves the master data untouched.
			EventSelectCharaData ev = Cache.mst.eventCharaSelect[eventId].charaDataDic[selectId];
			charaSelectText = new List<string>(ev.selectText);
			charaSpeechWard = new List<string>(ev.speechText);
		}
		if(charaSpeechWard.Count != 0){
			// Clamps to the last line; for example, with 3 lines and speechLimitNo 5, line index 2
			// is shown.
			var speechIndex = (this.speechLimitNo >= charaSpeechWard.Count) ? charaSpeechWard.Count - 1 : this.speechLimitNo;
			UtilComponent.SetLabel(lblSpeech, charaSpeechWard[speechIndex]);
		}
		if(charaSelectText.Count != 0){
			UtilComponent.SetLabel(lblSelectText, charaSelectText[0]);
		}
	}

	public void OnPushChara(){

		// isProcess blocks re-entry while ProcessIncrement and ProcessDecrement bracket the
		// toggle.
		if(isProcess) {
			return;
		}

		ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);

		isSelect = !isSelect;

		if(isSelect){
			if(charaSpeechWard.Count != 0){
				// The int overload of Random.Range excludes the upper bound, so any index from 0
				// to Count - 1 can be picked.
				var index = Random.Range(0, charaSpeechWard.Count);
				UtilComponent.SetLabel(lblSpeech,charaSpeechWard[index]);
			}
			if(charaSelectText.Count != 0){
				var index = Random.Range(0, charaSelectText.Count);
				UtilComponent.SetLabel(lblSelectText, charaSelectText[index]);
			}

			for(int i = 0; i < twList.Count; i ++){
				UtilComponent.SetActive(twList[i], true);
				twList[i].PlayForward();
			}
		} else {
			// Deselecting plays each tween in reverse, resets it to the start and hides it, so the
			// next selection plays from the beginning.
			for(int i = 0; i < twList.Count; i ++){
				twList[i].PlayReverse();
				twList[i].ResetToBeginning();
				UtilComponent.SetActive(twList[i], false);
			}
		}

		ProcessDecrement();

	}

}
