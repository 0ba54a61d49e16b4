/*
 * Base for the screen that shows the deck's character views and passes game events on to them.
 * InitScreen fills each OtoScreenCharaView in one of two ways: with placeholder powers when no
 * slot data is given, or from the slot dictionary in enumeration order, with view 3 held for
 * support data. It then calls EndLastCardImage, a hook for subclasses. The update, start and
 * power-up methods loop over charaImages. The empty virtual methods are hooks for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class OtoScreenBase : OtoBehavior {

	public OtoScreenCharaView[] charaImages;

	protected const int centerIndex = 2;
	protected Dictionary<int, int> dictCharaDeckIndex;
	protected List<Sprite> charaSpritesBase;


	public Sprite powUpFlashR;
	public Sprite powUpFlashG;
	public Sprite powUpFlashB;
	
	protected OtoAttribute.ATTRIB nowAttribute;

	public virtual void UpdateScreenItem() {
		for (int i = 0; i < charaImages.Length; i++) {
			charaImages[i].UpdateCharaView();
		}
	}
	#region 表示系

	public virtual void InitScreen(OtoStageConf conf, IDictionary<string, UserCharaData> slotData , UserParamData supportData ) {
		dictCharaDeckIndex = new Dictionary<int, int>();

		// 表示されてないとき
		if (slotData == null) {
			int allCharaNum = 0;
			for (int i = 0; i < charaImages.Length; i++) {

				OtoAttribute.ATTRIB attribute = charaImages[i].myAttribute;
				// A view with no attribute set is treated as blue, so it gets the blue boost and
				// the blue background.
				if (attribute == OtoAttribute.ATTRIB.NONE) {
					attribute = OtoAttribute.ATTRIB.BLUE;
				}

				// Placeholder powers drop by 50 per slot. With 5 images, slot 0 gets 500+250=750
				// in each colour and slot 4 gets 550. The view's own colour is then multiplied by
				// 1.5, so 750 becomes 1125.
				int bonus = (charaImages.Length-i) * 50;
				allCharaNum = 500;
				int red		= allCharaNum + bonus;
				int blue	= allCharaNum + bonus;
				int green	= allCharaNum + bonus;
				switch (attribute) {
					case OtoAttribute.ATTRIB.RED:
						red		= (int)(red  * 1.5f);
						break;
					case OtoAttribute.ATTRIB.BLUE:
						blue	= (int)(blue * 1.5f);
						break;
					case OtoAttribute.ATTRIB.GREEN:
						green	= (int)(green* 1.5f);
						break;
				}

				// charaId 0 makes InitCharaData skip image loading. Rarity is random from 1 to 4
				// because the int overload of Random.Range excludes the upper bound.
				charaImages[i].InitCharaData(
					conf,
					0, UnityEngine.Random.Range(1, 5), attribute,
					red, blue, green,
					null, null, false);
			}
			// With no slot data the end hook runs at once; the loaded path defers it three frames
			// instead.
			EndLastCardImage();
			return;
		}

		// 画像ロードする

		charaSpritesBase = new List<Sprite>();


		int imgIndex = 0;
		int supportIndex = 3;
		foreach (KeyValuePair<string, UserCharaData> item in slotData) {
			UserCharaData userData = item.Value;
			AppDebug.Log("idx=" + imgIndex + ":" + item.Value);

			// Index 3 is reserved for support, so slot entries 0, 1, 2, 3 land in views 0, 1, 2,
			// 4.
			if (imgIndex == supportIndex) ++imgIndex;
			if (userData != null) {

				int nowChara = userData.charaId;

				// 読み込み

				if (charaImages.Length > imgIndex) {
					AppDebug.Log("SetImage:" + imgIndex+ ", chara=" + nowChara);

					OtoScreenCharaView nowChara1 = charaImages[imgIndex];
					nowChara1.InitCharaData(
						conf,
						userData
						);
				}
			}
			// Advanced even for null entries, so an empty slot leaves its view untouched but keeps
			// later slots in position.
			imgIndex++;
		}

		// サポート
		if (supportData != null) {
			// Support data fills view 3, the index skipped above.
			charaImages[supportIndex].InitCharaData(conf, supportData);
		}



		// Runs one frame after each view's two-frame texture capture scheduled in InitCharaData.
		AppMgrs.scene.CallbackWaitForFrame(EndLastCardImage, 3);
	}

	protected virtual void EndLastCardImage() { }

	/// <summary>
	/// An out-of-range index returns a new empty Sprite, not null.
	/// </summary>
	public Sprite GetCardSprite(int index) {
		if (charaImages.Length > index) {
			return charaImages[index].viewer.spRenderer.sprite;
		}
		return new Sprite();
	}

	#endregion 表示系

	public virtual void StartGame1() {
		for (int i = 0; i < charaImages.Length; i++) {
			charaImages[i].StartGame1();
		}
	}

	public virtual void StartGame2() {
		for (int i = 0; i < charaImages.Length; i++) {
			charaImages[i].StartGame2();
		}
	}

	#region スキル

	public virtual void ExecSkillEffect(MstSkillData skill, int broochId, Action<MstSkillData> callbackActStart, int multipleCount = 1) {
	}

	#region アニメ

	public virtual void StartFever( bool inFever) {

	}

	public virtual void PerformBeat(int nowBeatCount , int nexePeriodBeatCount, bool isInit= false) {
		


	}
	#endregion アニメ

	#endregion スキル

	#region ステージ進行

	public virtual void PerformMarker(OtoJudge.QUALITY quality, int lineNumber) {
	}

	#endregion ステージ進行

	/// <summary>
	/// skill.deckIndex picks the view directly. The view returns null if it made no icon for the
	/// skill's effect kind.
	/// </summary>
	public OtoSkillIcon GetSkillIcon(MstSkillData skill) {
		int slotAt = skill.deckIndex;
		return charaImages[slotAt].GetSkillIcon(skill);
	}

	public virtual void EndGame() {
	}

	#region 背景

	public virtual void ChangeAttribute(OtoAttribute.ATTRIB attribute) {
		// Stored for subclasses; the base class does not read it.
		nowAttribute = attribute;
	}

	public virtual void PlayPowerUpEffect(EffectData effect) {
		StartCoroutine(iePlayPowerUpEffect(effect));
	}

	/// <summary>
	/// Queues a flash sprite on every view: blue or green for those status-up types, red otherwise.
	/// It then waits two seconds and fires each view's power-up trigger. The state behaviour swaps
	/// the queued sprite in when the flash state is entered.
	/// </summary>
	IEnumerator iePlayPowerUpEffect(EffectData effect) {
		Sprite sp = powUpFlashR;
		switch (effect.effectType) {
			case MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE:
				sp = powUpFlashB;
				break;
			case MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN:
				sp = powUpFlashG;
				break;
		}
		for (int i = 0; i < charaImages.Length; i++) {
			charaImages[i].SetFlashSprite( sp );
		}

		yield return new WaitForSeconds(2f);

		for (int i = 0; i < charaImages.Length; i++) {
			charaImages[i].PlayPowerUpAnim();
		}
	}

	#endregion 背景
}
