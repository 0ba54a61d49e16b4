/*
 * Screen variant that only counts status effects: InitScreen clears the counter and sizes one flag
 * per character image, each ExecSkillEffect while active in the hierarchy adds one, and
 * StartFever(false) resets the count to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OtoScreenType1 : OtoScreenBase {
	private bool[] nowEffecting;
	private int nowEffectingCount;	//ステータス演出を実行している回数

	public Transform[] effectingPositions;

	#region 継承メソッド

	public override void InitScreen(OtoStageConf conf, IDictionary<string, UserCharaData> slotData, UserParamData supportData) {

		base.InitScreen(conf, slotData, supportData);

		nowEffectingCount = 0;
		nowEffecting = new bool[charaImages.Length];

		for(var i = 0; i < nowEffecting.Length; i++) {
			nowEffecting[i] = false;
		}
	}

	public override void StartFever(bool inFever) {
		foreach(var chara in charaImages) {
			// The reset sits inside the image loop, so with no character images the count is kept.
			if(inFever == false) {
				nowEffectingCount = 0;
			}
		}
	}

	public override void ExecSkillEffect(MstSkillData skill, int broochId, Action<MstSkillData> callbackActStart, int multipleCount = 1) {

		if(gameObject.activeInHierarchy == false)
			return;

		nowEffectingCount++;
	}

	#endregion
}
