/*
 * Plays one skill cut-in panel and reports when it finishes. EmitSkillCutin stores the skill and
 * finish callback, fires the animator trigger and enters START_CUTIN; the name and attribute
 * colors are applied one frame later. Update watches animator layer 0: leaving the idle state
 * plays the fire sound and moves to CUTIN, and returning to it sets NONE and invokes the callback
 * once. nowPlaying tells the screen whether to play a skill or queue it.
 */
using System;
using UnityEngine;

public class OtoSkillCutin : OtoBehavior {

	public Renderer cardRenderer;
	private Material _cardMaterial;
	public SpriteRenderer cardSprite;

	public SpriteRenderer backGround;
	public Color redColor			= Color.red;
	public Color blueColor			= Color.blue;
	public Color greenColor			= Color.green;

	public Color redColorFlash		= Color.red;
	public Color blueColorFlash		= Color.blue;
	public Color greenColorFlash	= Color.green;

	public UILabel skillLabel;
	public GameObject unFeverObject;

	public Animator myAnim;

	private Action<OtoSkillCutin> actionSkillEnd;
	private MstSkillData mySkill;

	private const int cutinLayer = 0;		// アニメーションに用いるカットイン画像のレイヤー。
	private const string baseState		= "BaseState";			// 待機時のアニメーションステート名。
	private const string cutinTrigger		= "playCutIn";		// カットイン演出開始時のトリガー名。

	// 白背景のカットイン点滅用スプライトレンダラー
	public SpriteRenderer[] flashSprites;

	// ブローチ絵を表示させるスプライト用のレンダラー
	[SerializeField]
	private SpriteRenderer broochIconSprite;

	// 場面に応じてスキル名グラフィックの表示/非表示を切り替えるための背景画
	[SerializeField]
	private SpriteRenderer skillTextBgSprite;

	// ブローチスキル発動時の倍数表示機能
	[SerializeField]
	private GameObject multipleCountRoot;

	[SerializeField]
	private UILabel multipleCountText;

	// スキル名グラフィックの表示行を控える用の背景画のカラーを切り替えるためのカラー情報
	public Color skillTextBgDefaultColor;
	public Color broochSkillTextBgColor;

	private const int POSITION_SHIFT_VALUE = 60;	// ブローチアイコン表示に合わせてシフトさせる位置の量。
	private float skillTextInitPosX;				// スキル名の本来の位置。
	private Transform skillTextTr;					// スキル名のTransform。

	// カットイン演出の状態
	public ANIM_STATE animState;
	public enum ANIM_STATE {
		NONE			= 0,
		START_CUTIN,
		CUTIN,
	}

	// 演出中かどうか
	public bool nowPlaying {
		get {
			return animState != ANIM_STATE.NONE;
		}
	}


	//------------------------------------------------------
	protected override void Awake() {
		base.Awake();
		// Reading material gives this renderer its own material instance, so ChangeTexture affects
		// only this panel.
		this._cardMaterial	= this.cardRenderer.material;

		skillTextTr = skillLabel.transform;
		// The starting x is kept so the brooch shift is always measured from the original spot and
		// never accumulates.
		skillTextInitPosX = skillLabel.transform.localPosition.x;
	}

	//------------------------------------------------------
	public void ChangeSprite(Sprite sprite) {
		this.cardSprite.sprite	= sprite;
	}

	public void ChangeTexture(Texture texture) {
		this._cardMaterial.mainTexture = texture;
	}

	public void EmitSkillCutin(MstSkillData skill, OtoAttribute.ATTRIB attribute, bool isFever, Action<OtoSkillCutin> finishCallback, Sprite broochIcon, int multipleCount) {
		if(skill == null) {
			// A null skill leaves the state, the trigger and the callback untouched.
			return;
		}

		mySkill		= skill;
		actionSkillEnd = finishCallback;

		animState = ANIM_STATE.START_CUTIN;
		myAnim.SetTrigger(cutinTrigger);

		AppMgrs.scene.CallbackWaitForFrame(() => {
			// mySkill is read when the callback runs, so the label shows whichever skill was
			// emitted last. With NONE or another attribute the background keeps its color and the
			// flash sprites turn white.
			skillLabel.text = mySkill.name;

			Color color		= Color.white;
			switch(attribute) {
			case OtoAttribute.ATTRIB.RED:
				this.backGround.color = this.redColor;
				color = this.redColorFlash;
				break;
			case OtoAttribute.ATTRIB.BLUE:
				this.backGround.color = this.blueColor;
				color = this.blueColorFlash;
				break;
			case OtoAttribute.ATTRIB.GREEN:
				this.backGround.color = this.greenColor;
				color = this.greenColorFlash;
				break;
			}

			// カットイン演出中に点滅させる白背景のカラー変更
			foreach( var sp in flashSprites ) {
				if( sp != null ) {
					sp.color = color;
				}
			}
		}, 1);

		var isBroochSkill			= broochIcon != null;
		unFeverObject.SetActive(isFever == false && isBroochSkill == false);

		// This branch depends on the icon renderer being assigned, not on an icon being passed;
		// without an icon it still sets the default background color and a null sprite.
		if( broochIconSprite != null ) {
			// ブローチ用の処理。
			skillTextBgSprite.color = isBroochSkill ? this.broochSkillTextBgColor : this.skillTextBgDefaultColor;

			broochIconSprite.sprite = broochIcon;

			GameObjectExtension.SafeActive(multipleCountRoot, multipleCount > 1);

			if (multipleCount > 1) {
				UILabelExtension.SetLabel(multipleCountText, multipleCount.ToString());
			}
			
			// ブローチ用にスキル名の表示行をアイコン用に空けるための処理。
			int adjust = skillTextInitPosX > 0 ? -POSITION_SHIFT_VALUE : POSITION_SHIFT_VALUE;
			// Shifts the label 60 toward the center: a start x of 100 becomes 40, and -100 becomes
			// -40.
			TransformExtension.SetLocalPositionX(skillLabel.transform, skillTextInitPosX + adjust);	// 本来の位置からブローチ用表示領域の調整値を足したx座標を設定する。
		}
		else {
			// ブローチ用以外の処理。
			TransformExtension.SetLocalPositionX(skillLabel.transform, skillTextInitPosX);	// 本来の位置のx座標を設定する。
		}
	}

	public void ChangeSkillLabel() {
		// Needs a prior EmitSkillCutin with a skill, since mySkill starts unset.
		skillLabel.text = mySkill.liveComment;
	}

	private void Update() {
		switch(animState) {
		case ANIM_STATE.START_CUTIN:
			AnimatorStateInfo stateInfo = myAnim.GetCurrentAnimatorStateInfo(cutinLayer);
			// The trigger takes effect on a later frame, so the panel waits to leave the idle
			// state before treating the cut-in as started; the sound plays once, on that change.
			if(stateInfo.IsName(baseState) == false) {
				OtoGameRunner.Instance.Game.PlaySkillFireSe();
				animState = ANIM_STATE.CUTIN;
			}
			break;

		case ANIM_STATE.CUTIN:
			if(myAnim.GetCurrentAnimatorStateInfo(cutinLayer).IsName(baseState)) {
				// The state goes to NONE before the callback, so nowPlaying is already false
				// inside it; the callback is then cleared so it fires only once.
				animState = ANIM_STATE.NONE;
				if(actionSkillEnd != null) {
					actionSkillEnd(this);
					actionSkillEnd = null;
				}
			}
			break;
		}
	}
}
