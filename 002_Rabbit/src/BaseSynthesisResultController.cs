/*
 * Drives the result screen shown after a synthesis. ViewActionPrep passes the cached result to
 * ResultProcess, which is empty here and left to subclasses. Update polls a TimeMeasurement under
 * two keys. The "header" key turns on the header and footer once after 0.1. The "arousal" key
 * fires OnTimerEvent every 0.3 while startAnimateFlg is set, stamping the icons in iconList one at
 * a time. OnOK clears the shared material selection and returns to a panel chosen by synthesis
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// キャラ合成結果画像アニメーション制御
/// </summary>
public class BaseSynthesisResultController : PanelController
{
	/// <summary>
	/// アニメ制御
	/// </summary>
	public Animator anim;
	/// <summary>
	/// キャラ画像
	/// </summary>
	public GameImageView resultCharaImage;
	/// <summary>
	/// サブキャラ画像(朧限界のみ)
	/// </summary>
	public GameImageView resultCharaImageSub;
	/// <summary>
	/// 名称ラベル
	/// </summary>
	public UILabel lblName;
	/// <summary>
	/// アイコン配置親
	/// </summary>
	public UIGrid trParent;
	
	/// <summary>
	/// 覚醒完了フラグ
	/// </summary>
	protected bool arousalEndFlg = false;

	protected List<ArousalIconDataView> iconList = new List<ArousalIconDataView>();

	/// <summary>
	/// アニメ開始フラグ
	/// </summary>
	bool startAnimateFlg = false;

	/// <summary>
	/// ヘッダー表示フラグ
	/// </summary>
	bool headerAnimateFlg = false;

	/// <summary>
	/// 演出用タイマー
	/// </summary>
	TimeMeasurement timeMeasurement = new TimeMeasurement();

	/// <summary>
	/// 次に表示する覚醒アイコンの番号
	/// </summary>
	int arousalIndex = 0;

	protected override void ViewActionPrep()
	{
		ResultProcess(Cache.charaSynthesisData.resultData);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public virtual void Update()
	{
		if(!headerAnimateFlg && 0.1f < timeMeasurement.CheckTime("header"))
		{
			timeMeasurement.Reset("header");
			
			// This flag is set once and never cleared here, so the header and footer switch
			// happens only on the first check past 0.1.
			headerAnimateFlg = true;
			
			AppMgrs.scene.SwitchHeaderFooter(true, true);
		}
		
		// アニメーション開始フラグが立っていたら、指定時間ごとにアイコンを表示するイベントを発生させます。
		if(startAnimateFlg && 0.3f < timeMeasurement.CheckTime("arousal"))
		{
			// Resetting the "arousal" key before each event spaces the stamps about 0.3 apart.
			timeMeasurement.Reset("arousal");
			
			OnTimerEvent();
		}
	}
	
	/// <summary>
	/// 合成処理
	/// </summary>
	protected virtual void ResultProcess(AppData appData)
	{
	}

	/// <summary>
	/// Returns the signed difference: 120 before and 150 after gives 30, and a drop gives a
	/// negative value.
	/// </summary>
	protected int GetAddValue(int beforeVal, int afterVal)
	{
		return afterVal - beforeVal;
	}

	/// <summary>
	/// アイコン配置アニメーション開始
	/// </summary>
	protected void AnimationArousalIcon()
	{
		// arousalIndex is not reset here, so stamping resumes from the current icon.
		startAnimateFlg = true;
	}

	/// <summary>
	/// アイコン表示イベント
	/// </summary>
	void OnTimerEvent()
	{
		// Once every icon has been used, later ticks return here without stamping anything.
		if(iconList.Count<=arousalIndex)
			return;
		
		UserCharaData charaData = Cache.charaSynthesisData.selectedBaseChara;
		ArousalIconDataView iconView = iconList[arousalIndex];
		
		iconView.SetSprite(
			charaData.mstChara,
			isOn:true,
			isMaxArousalCountOver:false);
		
		int arousalCount = charaData.arousalCount;
		// Characters flagged isRarityOverUR are counted with arousalUrCount instead of
		// arousalCount.
		if(charaData.mstChara.isRarityOverUR)
		{
			arousalCount = charaData.arousalUrCount;
		}


		// Example: with a count of 3, icons 0 and 1 play stampIconNormal. Icon 2 plays
		// stampIconLast, which clears startAnimateFlg and sets arousalEndFlg.
		if (arousalCount == arousalIndex+1)
		{
			iconView.anim.Play("Base Layer.stampIconLast");
			
			startAnimateFlg = false;
			
			arousalEndFlg = true;
		}
		else
		{
			iconView.anim.Play("Base Layer.stampIconNormal");
		}

		arousalIndex++;
	}
	
	/// <summary>
	/// OKボタンイベント
	/// </summary>
	public void OnOK()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		
		// The selection and its count are cleared before leaving, so the next list starts with
		// nothing selected.
		Cache.charaSynthesisData.selectionMatChara.Clear();
		Cache.charaSynthesisData.selectionMatCharaCount = 0;
		
		switch (Cache.charaSynthesisData.synthesisType)
		{
			case CharaSynthesisData.SYNTHESIS_TYPE.POWERUP:
				// A base character already at maxLv returns to the base list; otherwise it returns
				// to the power-up top.
				if (Cache.charaSynthesisData.selectedBaseChara.lv == Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv)
				{
					AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST, false);
				}
				else
				{
					AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP, false);
				}
				break;
			case CharaSynthesisData.SYNTHESIS_TYPE.AROUSAL:
				UserCharaData charaData = Cache.charaSynthesisData.selectedBaseChara;
				
				int arousalCount = charaData.arousalCount;
				int maxArousalCount = charaData.mstCharaStyle.maxArousalCount;
				if(charaData.mstChara.isRarityOverUR)
				{
					arousalCount = charaData.arousalUrCount;
					maxArousalCount = charaData.mstCharaStyle.maxUrArousalCount;
				}
				
				// At the maximum arousal count the base list is shown; otherwise the arousal top
				// is shown. For isRarityOverUR characters, both the count and the maximum are the
				// UR values.
				if (arousalCount == maxArousalCount)
				{
					AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST, false);
				}
				else
				{
					AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_AROUSAL_TOP, false);
				}
				break;
			case CharaSynthesisData.SYNTHESIS_TYPE.OVERLIMIT:
				AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_BASE_LIST, false);
				break;
			default:
				AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.NONE, false);
				break;
		}
	}

	/// <summary>
	/// アニメーション用SE再生
	/// </summary>
	/// <param name="seId"></param>
	public void SynthesisPlaySE(APP_DEFINE.SE_ID seId)
	{
		AppMgrs.audio.PlaySe(seId);
	}
}
