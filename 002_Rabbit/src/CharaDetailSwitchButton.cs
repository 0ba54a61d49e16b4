/*
 * Drives the button that cycles a character's detail view between the card, chat, TV and avatar
 * screens. Init builds an ordered step list from the character's scenario type and avatar item,
 * always starting on CARD_DETAIL. Each tap runs the callback, moves CurrentStep to NextStep, and
 * wraps NextStep back to the first step after the last one. SetSprite picks the icon for NextStep
 * and tilts it or sets it upright. Animation events call SetSprite and AnimEventViewWave, and taps
 * are ignored while Process is true.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>キャラ情報、チャット画面、TV画面などの切り替えButton</summary>
public class CharaDetailSwitchButton : ContentsBehaviour
{
	/*--------------------------------------------
	 * Inspector field
	 *--------------------------------------------*/

	public Animator animatorChatIcon;
	public GameObject SwitchObjectRoot;
	public BoxCollider SwitchBoxCollider;
	public UISprite spIcon;
	public GameObject overURNew;

	/*--------------------------------------------
	 * Private field
	 *--------------------------------------------*/

	private System.Action callBack;
	/// <summary>
	/// Set by SetSprite from the step being shown. When true, the icon's parent is turned -20
	/// degrees on Z.
	/// </summary>
	private bool isRotate;
	/// <summary>
	/// Cached in Init. It selects the UR icon variants for the forward icons but not for the back
	/// icons.
	/// </summary>
	private bool isUR;

	//カードattributeScenarioTypeに応じたステップリストを格納
	private List<APP_DEFINE.CARD.VIEW_DETAIL_STEP> stepList;

	/*--------------------------------------------
	 * Public Method
	 *--------------------------------------------*/
	public APP_DEFINE.CARD.VIEW_DETAIL_STEP CurrentStep { get; private set; }
	/// <summary>
	/// The step the button moves to on the next tap, and the step whose icon it shows.
	/// </summary>
	public APP_DEFINE.CARD.VIEW_DETAIL_STEP NextStep { get; private set; }
	/// プロセス中かどうか
	internal bool Process { get; set; }


	/// <summary>init</summary>
	public void Init(MstCharaData _mCharaData, System.Action _callback)
	{
		isUR = _mCharaData.isRarityOverUR;
		callBack = _callback;
		Process = false;
		// Init builds a fresh list each time, so calling it again rebuilds the order for the new
		// character.
		stepList = new List<APP_DEFINE.CARD.VIEW_DETAIL_STEP>();

		//Stepリスト作成
		stepList.Add(APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL);
		//チャットシナリオか両方
		if(_mCharaData.mstCharaStyle.scenarioType == APP_DEFINE.CARD.SCENARIO_TYPE.CHAT || _mCharaData.mstCharaStyle.scenarioType == APP_DEFINE.CARD.SCENARIO_TYPE.BOTH)
		{
			// BOTH matches this check and the next one, which gives the order CARD_DETAIL,
			// RABBIT_CHAT, RABBIT_TV.
			stepList.Add(APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT);
		}
		//ストーリーかかシナリオか両方
		if(_mCharaData.mstCharaStyle.scenarioType == APP_DEFINE.CARD.SCENARIO_TYPE.CHARA_STORY || _mCharaData.mstCharaStyle.scenarioType == APP_DEFINE.CARD.SCENARIO_TYPE.BOTH)
		{
			stepList.Add(APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV);
		}
		//アバターが存在すれば
		if (Cache.mst.AvatarItem.ContainsKey(_mCharaData.mstCharaStyle.avatarItemId))
		{
			// The avatar step is added only when its item id exists in the master avatar cache. It
			// always comes last.
			stepList.Add(APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL);
		}

		// CARD_DETAIL was added first, so the view always starts on the card.
		CurrentStep = stepList[0];
		//SwitchボタンのNextStep
		if(stepList.Count>1)
		{
			NextStep = stepList[1];
		}
		else
		{
			// With only the card step, NextStep equals CurrentStep, so each tap stays on the card.
			NextStep = stepList[0];
		}
		SetSprite();
	}

	/// <summary>
	/// Spriteの設定
	/// </summary>
	private void SetSprite()
	{
		string _spriteTitle = string.Empty;
		//次のStepによって設定を行う
		switch (NextStep)
		{
			//チャット画面ステップ設定
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
				// The chat and avatar icons are tilted, while the TV icon stays upright.
				isRotate = true;
				if (isUR)
				{
					_spriteTitle = APP_DEFINE.CARD.UR_LIME_ICON_FRONT_NAME;
				}
				else
				{
					_spriteTitle = APP_DEFINE.CARD.LIME_ICON_FRONT_NAME;
				}
				break;
			//ストーリー画面ステップ設定
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
				isRotate = false;
				if (isUR)
				{
					_spriteTitle = APP_DEFINE.CARD.UR_TV_ICON_FRONT_NAME;
				}
				else
				{
					_spriteTitle = APP_DEFINE.CARD.TV_ICON_FRONT_NAME;
				}
				break;
			//アバターステップ設定
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
				isRotate = true;
				if (isUR)
				{
					_spriteTitle = APP_DEFINE.CARD.UR_AVATAR_ICON_FRONT_NAME;
				}
				else
				{
					_spriteTitle = APP_DEFINE.CARD.AVATAR_ICON_FRONT_NAME;
				}

				break;
			//カード画面ステップ設定
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL:
				// Returning to the card shows the back icon of the screen being left, so this
				// inner switch reads CurrentStep. The back icons have no UR variant.
				switch (CurrentStep)
				{
					//現在画面がチャットなら
					case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
						isRotate = true;
						_spriteTitle = APP_DEFINE.CARD.LIME_ICON_BACK_NAME;
						break;
					//現在画面がTVなら
					case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
						isRotate = false;
						_spriteTitle = APP_DEFINE.CARD.TV_ICON_BACK_NAME;
						break;
					//現在画面がアバターなら
					case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
						isRotate = true;
						_spriteTitle = APP_DEFINE.CARD.AVATAR_ICON_BACK_NAME;
						break;
				}
				break;
		}
		//回転させるなら傾ける、そうでなければ戻す
		if (isRotate)
		{
			// The rotation goes on the icon's parent transform, not on the sprite itself.
			this.spIcon.transform.parent.localEulerAngles = new UnityEngine.Vector3(0, 0, -20);
		}
		else
		{
			this.spIcon.transform.parent.localEulerAngles = Vector3.zero;

		}
		//スプライトの設定
		UtilComponent.SetSprite(spIcon, _spriteTitle);
		// Resizes the widget to the chosen image's pixel size after each swap.
		spIcon.MakePixelPerfect();
	}
	/// <summary>アニメーションイベント</summary>
	public void AnimEventSetSprite()
	{
		// This runs from an animation event after a tap has already advanced the steps. The icon
		// set here is therefore for the step after the one just entered.
		SetSprite();
	}

	/// <summary>アニメーションイベント</summary>
	public void AnimEventViewWave()
	{
		//Spriteによって波を出すか出さないかを決める
		bool _showWave = false;
		//現在のステップがカードかチャットなら
		if (CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL || CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT)
		{
			//次のステップがチャットかTVなら
			if(NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT 
				|| NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV)
			{
				// The wave shows only when moving from the card or chat screen toward chat or TV.
				// For example, card→chat shows it, but chat→card does not.
				_showWave = true;
			}
		}
		//Animatorに値を設定
		animatorChatIcon.SetBool("showWave", _showWave);
	}

	/// <summary>SwitchButton</summary>
	public void OnTapSwitchButton()
	{
		//アニメーション中ならタップさせない
		if (this.Process)
		{
			// While Process is true, the tap changes nothing, including the collider and the
			// steps.
			return;
		}
		//BoxColliderを止める
		UtilComponent.SetBoxCollider(this.SwitchBoxCollider, false);
		//アニメーターが有れば
		if (this.animatorChatIcon != null)
		{
			//アニメーター動かす
			this.animatorChatIcon.SetTrigger("changeIcon");
		}
		//コールバック
		if (this.callBack != null)
		{
			// The callback runs before the steps change, so it still sees the old CurrentStep and
			// NextStep. Example with the steps [CARD, CHAT, TV]: on entering TV, IndexOf gives 2,
			// plus 1 is 3, which equals Count, so NextStep wraps to CARD.
			this.callBack();
		}
		//ステップを遷移
		CurrentStep = NextStep;
		//次のアイテム
		int _nextIndex = stepList.IndexOf(CurrentStep)+1;
		//カウントオーバーしてれば一番最初のステップへ
		NextStep = (_nextIndex != stepList.Count) ? stepList[_nextIndex] : stepList[0];
	}

	/// <summary>アイコンを表示/// </summary>
	public void ViewIcon()
	{
		// Only fires the Animator trigger. The steps and the sprite stay unchanged.
		animatorChatIcon.SetTrigger("ViewIcon");
	}

	/// <summary>アイコンをポップアップ/// </summary>
	public void PopUpIcon()
	{
		animatorChatIcon.SetTrigger("popUpIcon");
	}

	/// <summary>エピソード切り替え/// </summary>
	public void SwitchEpisode()
	{
		animatorChatIcon.SetTrigger("switchEpisode");
	}

	/// <summary>アイコンを待機状態へ/// </summary>
	public void QuickViewIcon()
	{
		animatorChatIcon.SetTrigger("quickShow");
	}
}
