using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// テキスト送りの設定画面のモーダルコントローラ
/// </summary>
public class AdvOptionModalController : ModalController
{
	/// <summary>
	/// BGM音量設定用スライダー
	/// </summary>
	public UISlider slidBgmVolume;

	///<summary>
	/// ボイス音量設定用スライダー
	/// </summary>
	public UISlider slidVoiceVolume;

	/// <summary>
	/// テキストスピード設定サンプル
	/// </summary>
	public TypewriterEffect typeTextSample;

	/// <summary>
	/// ストーリーメニューのテキストスイッチリスト
	/// </summary>
	public List<SpriteSwitchingComponent> spswTextSwitchList = new List<SpriteSwitchingComponent>();

	/// <summary>
	/// テキストスピードの値を取得するための辞書
	/// </summary>
	private IDictionary<int, int> textSpeedDic = new Dictionary<int, int>
	{
		{1, APP_DEFINE.STORY.TEXT_SPEED[0]},
		{2, APP_DEFINE.STORY.TEXT_SPEED[1]},
		{3, APP_DEFINE.STORY.TEXT_SPEED[2]},
		{4, APP_DEFINE.STORY.TEXT_SPEED[3]},
		{5, APP_DEFINE.STORY.TEXT_SPEED[4]},
	};

	/// <summary>
	/// 表示前のタイミング
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// The base appear step runs first, and then the stored option values are loaded into the
		// controls.
		base.ViewActionWillApper();

		//設定初期化
		slidBgmVolume.value = Cache.kvsOption.bgmVolume;
		slidVoiceVolume.value = Cache.kvsOption.voiceVolume;
		typeTextSample.charsPerSecond = Cache.kvsOption.textSpeedVolume;

		// Keys 1 to 5 are the switch numbers. If the stored speed matches none of the TEXT_SPEED
		// values, no switch gets highlighted.
		foreach (KeyValuePair<int, int> tempDic in textSpeedDic)
		{
			if (tempDic.Value == Cache.kvsOption.textSpeedVolume)
			{
				TextSwitchChenge(tempDic.Key);
			}
		}
	}

	/// <summary>
	/// スイッチを押下したとき
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void SelectSwitch(string buttonName)
	{
		// The button name must be "1" to "5". Any other name makes int.Parse throw or misses a
		// dictionary key.
		int number = int.Parse(buttonName);

		TextSwitchChenge(number);
	}

	/// <summary>
	/// テキストスイッチの変更
	/// </summary>
	/// <param name="switchNumber">Number.</param>
	private void TextSwitchChenge(int switchNumber)
	{
		foreach (SpriteSwitchingComponent compo in spswTextSwitchList)
		{
			compo.SetViewSpriteImage(false);
		}

		// Switch number switchNumber maps to list index switchNumber - 1, so the list needs at least five entries in
		// order.
		spswTextSwitchList[switchNumber - 1].SetViewSpriteImage(true);

		// Picking a speed saves it straight away, so there is no separate confirm step.
		Cache.kvsOption.textSpeedVolume = textSpeedDic[switchNumber];
		typeTextSample.charsPerSecond = textSpeedDic[switchNumber];
	}

	/// <summary>
	/// テキストスピードのプレビュー
	/// </summary>
	public void PreViewTextSpeed()
	{
		// The sample text is set after a 0.2 s wait, which replays the typewriter at the chosen
		// speed.
		CallbackWaitForSeconds(() => { typeTextSample.myText = MESSAGE_DEFINE.OPTION.SAMPLE_TEXT; }, 0.2f);
	}

	/// <summary>
	/// bgmの音量を保存
	/// </summary>
	public void SaveBgm()
	{
		Cache.kvsOption.bgmVolume = slidBgmVolume.value;

		// Volume is saved and applied to the playing BGM at once.
		AppMgrs.audio.sourceBgm.BaseVolume = slidBgmVolume.value;
	}

	/// <summary>
	/// 音声の音量を保存
	/// </summary>
	public void SaveVoice()
	{
		Cache.kvsOption.voiceVolume = slidVoiceVolume.value;

		AppMgrs.audio.sourceVoice.BaseVolume = slidVoiceVolume.value;
	}
}
