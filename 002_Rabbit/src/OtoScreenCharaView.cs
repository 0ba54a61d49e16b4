/*
 * Drives one character panel. It stores the panel's three colour powers and attribute, loads its
 * character image, skill icons and brooch icons, and steers an Animator through named bools,
 * triggers and ints. InitCharaData must run first, because most play methods return at once until
 * isInitialized is set. UpdateCharaView polls each Animator layer's current state to advance the
 * appear/disappear and flash state fields. UpdateAttributeDirect changes the image's texture
 * scale, height or alpha by attribute, and ResetDirect restores them. Power-up flash sprites are
 * queued here and consumed by the state behaviour.
 */
using System.Collections.Generic;

using UnityEngine;

using System;
using System.Linq;

public class OtoScreenCharaView :OtoBehavior {
	public GameImageView viewer;

	private Texture _viewerTexture;
	/// <summary>
	/// Reads the material's main texture lazily on first access. InitCharaData also refreshes this
	/// cache two frames after each image load call.
	/// </summary>
	public Texture viewerTexture {
		get {
			if ( _viewerTexture == null ) {
				_viewerTexture = viewer.objRenderer.material.mainTexture;

			}
			return _viewerTexture;
		}
	}

	public SpriteRenderer backGround;

	public OtoColorAttribute flashAttribute;
	public OtoAttribute.ATTRIB myAttribute;
	public SpriteRenderer powUpFlash;
	/// <summary>
	/// FIFO of flash sprites: SetFlashSprite enqueues one per power-up, and each entry into the
	/// flash state dequeues one.
	/// </summary>
	Queue<Sprite> reservePowFlashSprite;
	private bool isInitialized;
	

	public Transform skillIconParent;
	Vector3 skillIconBasePosition;

	[SerializeField]
	Transform mainBroochSkillParent;
	[SerializeField]
	Transform subBroochSkillParent;
	Vector3 broochSkillBasePostion;
	Dictionary<MstSkillData.EFFECT_KIND, OtoSkillIcon> mySkillIcons;

	public Animator myAnimator{get;private set;}

	public int noiseRandomRange = 4;
	/// <summary>
	/// Layer indices polled in UpdateCharaView; a Base state on flashLayer means no flash is
	/// playing.
	/// </summary>
	const int mainLayer = 0; 
	const int flashLayer = 1; 
	const int skillLayer = 2; 
	public const string boolKeyApear = "isApear";
	public const string boolKeySkillOn = "isSkillOn";

	public const string stateBase = "Base";
	
	public string StateNameDisapearEnd = "Disapearing";
	public const string stateDisapear = "ScreenOff";

	public const string triggerKeyBeat = "Beat";
	public const string intKeyBeatType = "beatIndex";
	public const string intKeyBeatAttribute = "beatAttribute";
	public const string triggerKeyNoiseFlash = "NoiseFlash";
	public const string intKeyNoiseParam = "NoiseParam";
	public const string triggerKeyFlash = "Flash";
	public const string boolKeyBlackOut = "BlackOut";

	public const string triggerKeyPowerUp = "powerUpTrigger";

	private int myRareValue;
	public SpriteRenderer rareIcon;

	public float scaleBase = 0.9f;
	public float scaleUpRate = 0.2f;

	public float alphaRate = 0.5f;
	public float alphaAddBase = 0.2f;

	public float positionRate = 5f;

	public STATE state;
	public FLASH_STATE flashState;

	public int redPower;
	public int bluePower;
	public int greenPower;

	/// <summary>
	/// Keyed by brooch id and filled only when each icon image finishes loading, so FlashBroochIcon
	/// ignores ids still loading.
	/// </summary>
	readonly Dictionary<int, Animator> dictBroochAnimator = new Dictionary<int, Animator>();

	private bool activeBroochSkill;

	/// <summary>
	/// Semi-transparent background tints (alpha 0.7); an attribute other than these three leaves
	/// the background colour unchanged.
	/// </summary>
	public Color redBgColor =   new Color(255f / 255f,  64 / 255f,  64 / 255f, 0.7f);
	public Color blueBgColor =  new Color( 68f / 255f, 154 / 255f, 255 / 255f, 0.7f);
	public Color greenBgColor = new Color(128 / 255f, 255 / 255f, 128 / 255f, 0.7f);

	/// <summary>
	/// Any attribute other than the three colours, such as NONE, returns the sum; e.g. 750, 750 and
	/// 1125 give 2625.
	/// </summary>
	public int GetPower( OtoAttribute.ATTRIB attribute ) {
		switch( attribute ) {
			case OtoAttribute.ATTRIB.RED:
				return redPower;
			case OtoAttribute.ATTRIB.BLUE:
				return bluePower;
			case OtoAttribute.ATTRIB.GREEN:
				return greenPower;
		}
		return redPower + bluePower + greenPower;
	}

	public enum STATE {
		NORMAL,
		START_APEAR,
		START_DISAPEAR,
		DISAPEAR,
	}

	public enum FLASH_STATE {
		NONE,
		START_FLASH,
		FLASHING,
	}

	public bool IsDisapearing {
		get{
			return ((state == STATE.DISAPEAR) || (state == STATE.START_DISAPEAR));
		}
	}

	protected override void Awake()
	{
		base.Awake();
		myAnimator = GetComponent<Animator>();
		state = STATE.NORMAL;
		reservePowFlashSprite = new Queue<Sprite>();
	}

	/// <summary>
	/// Takes rarity and main attribute from the character's master data.
	/// </summary>
	public void InitCharaData(OtoStageConf conf, UserCharaData charaData ) {
		InitCharaData(conf , charaData.charaId, charaData.mstChara.mstCharaRare.rareValue,
			charaData.mstChara.mainOtoAttribute ,
				 charaData.redValue, charaData.blueValue, charaData.greenValue,
				 charaData.centerSkill, charaData.appealSkill, charaData.isSecret);
	}

	/// <summary>
	/// Support path: if the id is missing from the master table, the view stays uninitialized and
	/// its play methods do nothing.
	/// </summary>
	public void InitCharaData(OtoStageConf conf, UserParamData charaParam) {
		int charaId = charaParam.mainCenterCharaId;
		if (Cache.mst.chara.ContainsKey(charaId) == false) {
			return;
		}
		MstCharaData mstChara = Cache.mst.chara[charaId];

		InitCharaData(conf,
			charaId, mstChara.mstCharaRare.rareValue,
			mstChara.mainOtoAttribute,
			(int)charaParam.mainCenterCharaRedValue, (int)charaParam.mainCenterCharaBlueValue, (int)charaParam.mainCenterCharaGreenValue,
			charaParam.mainCenterCharaCenterSkill, charaParam.mainCenterCharaApealSkill, charaParam.isMainCenterCharaSecret);
	}

	public void InitCharaData(OtoStageConf conf, int charaId, int rareValue, OtoAttribute.ATTRIB attribute,
		int redPower, int bluePower, int greenPower, MstSkillData centerSkill, MstSkillData appealSkill, bool isSecret) {

		this.redPower = redPower;
		this.bluePower = bluePower;
		this.greenPower = greenPower;

		isInitialized = true;
		myAttribute = attribute;

		if (backGround != null ) {
			switch( myAttribute ) {
				case OtoAttribute.ATTRIB.RED:
					backGround.color = redBgColor;
					break;

				case OtoAttribute.ATTRIB.BLUE:
					backGround.color = blueBgColor;
					break;

				case OtoAttribute.ATTRIB.GREEN:
					backGround.color = greenBgColor;
					break;
			}
		}

		// charaId 0, as used for placeholders, keeps whatever image the viewer already has.
		if (charaId > 0) {
			AppDebug.Log("loadCharaImage:" + charaId);
			viewer.LoadCharaImage(charaId, isSecret);

			AppMgrs.scene.CallbackWaitForFrame(() => {
				_viewerTexture = viewer.objRenderer.material.mainTexture;
			} , 2);
		}

		myRareValue = rareValue;
		if (flashAttribute) {
			flashAttribute.ChangeAttributeColor(myAttribute);
		}
		// The rare icon depends on the screen side (x < 0), and SetPosition chooses it again after
		// a move.
		rareIcon.sprite = OtoStage.Instance.Conf.getRareIcon(transform.position.x < 0, myRareValue);


		// Recreated on each init, so icons from an earlier init are no longer found by
		// GetSkillIcon.
		mySkillIcons = new Dictionary<MstSkillData.EFFECT_KIND , OtoSkillIcon>();

		state = STATE.NORMAL;
		// Center and appeal skills of the same effect kind share one key, so the appeal icon
		// replaces the center one in the lookup.
		InitSkillIcon( conf , centerSkill);
		InitSkillIcon( conf , appealSkill );

		SetSkillIconPosition(skillIconParent, skillIconBasePosition);
	}

	public void InitBroochIcon(List<UserBroochData> broochList, Dictionary<int, Sprite> dictBroochIcon, bool _activeBroochSkill) {
		activeBroochSkill = _activeBroochSkill;
		// activeBroochSkill is set before this check, so it holds even when there are no brooches.
		if (broochList == null || broochList.Count == 0) {
			return;
		}

		broochSkillBasePostion = mainBroochSkillParent.localPosition;
		// Only the first two brooches get icons, and only the main parent is mirrored by side
		// here.
		MakeBroochIcon(broochList[0].BroochData.BroochId
			, mainBroochSkillParent, dictBroochIcon);
		if (broochList.Count > 1) {
			MakeBroochIcon(broochList[1].BroochData.BroochId
				, subBroochSkillParent, dictBroochIcon);
		}

		SetSkillIconPosition(mainBroochSkillParent, broochSkillBasePostion);
	}

	void InitSkillIcon(OtoStageConf conf , MstSkillData skillData) {
		
		if (skillData == null) {
			return;
		}
		if (skillIconParent == null) {
			return;
		}

		// Read from the parent before SetSkillIconPosition moves it.
		skillIconBasePosition = skillIconParent.localPosition;


		OtoSkillIcon iconType = null;
		switch (skillData.effectKind) {
			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_UP:
				iconType = conf.judgeUpSkillIcon;
				break;

			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE:
				iconType = conf.judgeWideSkillIcon;
				break;

			case MstSkillData.EFFECT_KIND.EFFECT_COMBO_CONTINUE:
				iconType = conf.comboContinueSkillIcon;
				break;

			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
				iconType = conf.judgeWideAndScoreDownSkillIcon;
				break;

			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
				iconType = conf.judgeNarrowSkillIcon;
				break;

			case MstSkillData.EFFECT_KIND.EFFECT_VOLTAGE_UP:
				iconType = conf.voltageUpSkillIcon;
				break;

			// Both score-up kinds share one prefab but keep separate dictionary keys.
			case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_SOLID:
			case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_RATIO:
				iconType = conf.scoreUpSkillIcon;
				break;

			// Kinds without a case get no icon, so GetSkillIcon returns null for them.
			default:
				break;
		}


		AppDebug.Log(skillData.name + ":" + skillData.effectKind + ":isMaede?" + (iconType != null));
		if (iconType != null) {
			mySkillIcons[skillData.effectKind ] = MakeSkillIcon(iconType );
		}
	}

	/// <summary>
	/// Instances start hidden under skillIconParent; a null prefab gives null.
	/// </summary>
	OtoSkillIcon MakeSkillIcon(OtoSkillIcon prefab ) {
		if (prefab != null) {
			OtoSkillIcon instance = Instantiate(prefab);
			instance.transform.ReParentTransform(skillIconParent);
			instance.SetActive(false);

			return instance;
		}
		return null;
	}


	OtoSkillIcon MakeSkillIcon(string prefabName) {
		OtoSkillIcon prefab = Resources.Load<OtoSkillIcon>("OtoItems/SkillIcons/" + prefabName);
		return MakeSkillIcon(prefab);
	}

	/// <summary>
	/// Requests the icon image asynchronously. On load, the sprite is built with pixels-per-unit
	/// equal to the texture width, so a 128-pixel texture is one unit wide. The sprite is stored in
	/// the shared dictionary, and a BroochIcon prefab is placed under parent with every child
	/// SpriteRenderer using it.
	/// </summary>
	void MakeBroochIcon( int broochId, Transform parent, Dictionary<int, Sprite> dictBroochIcon) {
		string name = string.Format(
			APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.BROOCH_ICON],
			broochId);
		ImageAccess access = new ImageAccess(
			name,
			(ImageAccess a, Texture2D texture) => {
				Sprite broochSprite = Sprite.Create(
					texture,
					new Rect(0, 0, texture.width, texture.height),
					new Vector2(0.5f, 0.5f),
					texture.width);

				// 持つ
				dictBroochIcon[broochId] = broochSprite;

				
				// 読み込み
				GameObject prefab = Resources.Load<GameObject>("OtoItems/Objects/BroochIcon");
				GameObject broochIcon = Instantiate(prefab, parent, false);
				broochIcon.GetComponentsInChildren<SpriteRenderer>().Foreach(e => e.sprite = broochSprite);

				dictBroochAnimator[broochId] = broochIcon.GetComponent<Animator>();
			}, null
		);
		AppMgrs.access.AccessSet(access);
		
	}

	public void StartGame1() {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;
		// Training stages skip the appear animation here. ApearCharaVeiw likewise only sets the
		// state in training.
		if (OtoStage.Instance.IsTraining) {
			return;
		}

		myAnimator.SetBool(boolKeyApear, true);
	}

	public void StartGame2() {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		// Flashes and lifts the black-out even in training.
		myAnimator.SetTrigger(triggerKeyFlash);
		myAnimator.SetBool(boolKeyBlackOut, false);
	}

	public void UpdateCharaView() {
		if (isInitialized == false) return;

		// START_APEAR ends when the main layer reaches Base. START_DISAPEAR becomes DISAPEAR once
		// in ScreenOff, and DISAPEAR returns to NORMAL when the layer leaves ScreenOff.
		switch (state) {
			case STATE.START_APEAR:
				if (myAnimator.GetCurrentAnimatorStateInfo(mainLayer).IsName(stateBase)) {
					state = STATE.NORMAL;
				}
				break;

			case STATE.START_DISAPEAR:
				if (myAnimator.GetCurrentAnimatorStateInfo(mainLayer).IsName(stateDisapear)) {
					state = STATE.DISAPEAR;
				}
				break;
			case STATE.DISAPEAR:
				if (myAnimator.GetCurrentAnimatorStateInfo(mainLayer).IsName(stateDisapear) == false) {
					state = STATE.NORMAL;
				}
				break;
			default:
				break;
		}

		// A flash becomes FLASHING when the flash layer leaves Base, and NONE when it returns.
		switch (flashState) {
			case FLASH_STATE.START_FLASH:
				if (myAnimator.GetCurrentAnimatorStateInfo(flashLayer).IsName(stateBase) == false) {
					flashState = FLASH_STATE.FLASHING;
				}
				break;
			case FLASH_STATE.FLASHING:
				if (myAnimator.GetCurrentAnimatorStateInfo(flashLayer).IsName(stateBase)) {
					flashState = FLASH_STATE.NONE;
				}
				break;
		}

	}

	public void ApearCharaVeiw () {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		// In training the state becomes START_APEAR without animation or reset, and turns NORMAL
		// only once the main layer is in Base.
		if (OtoStage.Instance.IsTraining) {
			state = STATE.START_APEAR;
			return;
		}

		// Speed goes back to 1 because PlayBeat may have changed it.
		myAnimator.speed = 1f;
		myAnimator.SetBool(boolKeyApear, true);
		state = STATE.START_APEAR;
		ResetDirect();
	}

	public void HideCharaView() {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		myAnimator.SetBool(boolKeyApear, false);

		// An existing DISAPEAR is kept, so hiding again does not restart the wait for ScreenOff.
		if (state != STATE.DISAPEAR) {
			state = STATE.START_DISAPEAR;
		}
	}

	public void FlashCharaView() {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		myAnimator.SetTrigger(triggerKeyFlash);
		// FLASHING is reached only after UpdateCharaView sees the flash layer leave Base.
		flashState = FLASH_STATE.START_FLASH;
	}

	public void FlashBroochIcon(int broochSkillId) {
		if (isInitialized == false) return;
		if (activeBroochSkill == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		if (dictBroochAnimator.ContainsKey(broochSkillId)) {
			dictBroochAnimator[broochSkillId].SetTrigger(triggerKeyFlash);
		}
	}

	public void PlayBeat(int beatType, OtoAttribute.ATTRIB attribute, float animSpeed) {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		// A zero or negative speed keeps the previous animator speed.
		if (animSpeed > 0f) {
			myAnimator.speed = animSpeed;
		}

		myAnimator.SetTrigger(triggerKeyBeat);
		myAnimator.SetInteger(intKeyBeatType, beatType);
		myAnimator.SetInteger(intKeyBeatAttribute, (int)attribute);
	}

	public void PlayBeat() {
		if (isInitialized == false) return;
		if ( gameObject.activeInHierarchy == false ) return;

		// The int overload excludes the maximum, so the default of 4 gives 0 to 3.
		int   noiseParam = UnityEngine.Random.Range(0, noiseRandomRange);

		myAnimator.SetTrigger(triggerKeyNoiseFlash);
		myAnimator.SetInteger(intKeyNoiseParam, noiseParam);
	}

	public void UpdateAttributeDirect(OtoAttribute.ATTRIB attribute, float rate) {
		// Effects apply only in NORMAL, so nothing changes while appearing or disappearing.
		if (state != STATE.NORMAL) {
			return;
		}

		switch (attribute) {
			case OtoAttribute.ATTRIB.RED:
				UpdateRedDirect(rate);
				break;
			case OtoAttribute.ATTRIB.BLUE:
				UpdateBlueDirect(rate);
				break;
			case OtoAttribute.ATTRIB.GREEN:
				UpdateGreenDirect(rate);
				break;
		}
	}

	void UpdateRedDirect(float rate) {
		// Red zooms in: with defaults, rate 1 gives scale 0.9-0.2=0.7 and offset (0.15, 0.3),
		// centred in x with y doubled.
		float scale = scaleBase - rate * scaleUpRate;
		float offs = (1 - scale) * 0.5f;
		Vector2 scaleV = new Vector2(scale, scale);
		Vector2 offset = new Vector2(offs, offs * 2);

		Renderer objRenderer = viewer.objRenderer;
		// A mesh renderer takes precedence. Otherwise the sprite's shared material is changed,
		// which affects every renderer sharing it.
		if ( objRenderer != null ) {
			objRenderer .material.mainTextureScale	= scaleV;
			objRenderer .material.mainTextureOffset	= offset;

			//scaleUpの数値代入
			return;
		}

		SpriteRenderer spRenderer = viewer.spRenderer;
		if (spRenderer != null) {
			viewer.spRenderer.sharedMaterial.mainTextureScale = scaleV;
			viewer.spRenderer.sharedMaterial.mainTextureOffset = offset;
			return;
		}
	}

	void UpdateBlueDirect(float rate) {
		Transform tm = viewer.transform;
		// Blue lifts the image by rate*positionRate, e.g. 0.5*5 = 2.5 local units, and resets x
		// and z to 0.
		float yPos = rate * positionRate;
		tm.transform.localPosition = new Vector3(0, yPos, 0);
	}

	void UpdateGreenDirect(float rate) {
		float divNum = rate;
		// Green fades: with defaults, alpha = rate*0.5+0.2, so rate 0 gives 0.2 and rate 1 gives
		// 0.7.
		float alpha = divNum * alphaRate + alphaAddBase;

		Renderer objRenderer = viewer.objRenderer;
		if ( objRenderer != null && objRenderer.material != null) {
			// A material without _Color is left unchanged, and the sprite path is not tried.
			if (objRenderer.material.HasProperty("_Color")) {
				Color c = objRenderer.material.color;
				c.a = alpha;
				objRenderer.material.color = c;
			}
			return;
		}

		SpriteRenderer spRenderer = viewer.spRenderer;
		if (spRenderer != null) {
			Color c = spRenderer.color;
			c.a = alpha;
			spRenderer.color = c;
		}
	}

	/// <summary>
	/// Undoes the attribute effects: position zero, scale scaleBase with offset (0.05, 0.1) by
	/// default, and opaque white colour.
	/// </summary>
	public void ResetDirect() {
		viewer.transform.localPosition = Vector3.zero;

		float scale = scaleBase;
		float offs = (1 - scale) * 0.5f;
		Vector2 scaleV = new Vector2(scale, scale);
		Vector2 offset = new Vector2(offs, offs * 2);
		
		Renderer objRenderer = viewer.objRenderer;
		if ( objRenderer != null ) {
			objRenderer .material.mainTextureScale	= scaleV;
			objRenderer .material.mainTextureOffset	= offset;
			objRenderer .material.color				= Color.white;
			return;
		}
		
		SpriteRenderer spRenderer = viewer.spRenderer;
		if (spRenderer != null) {
			viewer.spRenderer.sharedMaterial.mainTextureScale = scaleV;
			viewer.spRenderer.sharedMaterial.mainTextureOffset = offset;
			spRenderer.color = Color.white;
			return;
		}

	}

	public void SetPosition(Vector3 position) {
		transform.position = position;

		// Moving may change the side, so the rare icon and icon parents are chosen again.
		rareIcon.sprite = OtoStage.Instance.Conf.getRareIcon(transform.position.x < 0, myRareValue);

		SetSkillIconPosition(skillIconParent,skillIconBasePosition);
		SetSkillIconPosition(mainBroochSkillParent, broochSkillBasePostion);
	}

	/// <summary>
	/// Panels right of centre (x &gt; 0) mirror the icon offset; e.g. a base x of 1.5 becomes -1.5.
	/// </summary>
	void SetSkillIconPosition(Transform target,Vector3 basePosition) {
		if (target == null) {
			return;
		}

		target.localPosition = basePosition;
		if (transform.position.x > 0) {
			target.SetLocalPositionX( basePosition.x * -1);			// 反対側
		}
	}

	public void PlayPowerUpAnim() {
		if ( gameObject.activeInHierarchy == false ) return;
		myAnimator.SetTrigger( triggerKeyPowerUp );
	}

	public void SetFlashSprite(Sprite sp) {
		// Shown when the state behaviour next enters its flash state.
		reservePowFlashSprite.Enqueue(sp);
	}

	public void SetFlashStart() {
		if (powUpFlash != null) {
			if (reservePowFlashSprite.Count > 0) {
				powUpFlash.sprite = reservePowFlashSprite.Dequeue();
			}
		}
	}

	/// <summary>
	/// Firing the trigger again while sprites remain queued plays the queued sprites one after
	/// another.
	/// </summary>
	public void SetFlashEnd() {
		if ( gameObject.activeInHierarchy == false ) return;

		if ( powUpFlash != null ) {			
			if ( reservePowFlashSprite.Count > 0 ) {				
				myAnimator.SetTrigger( triggerKeyPowerUp );
			}
		}
	}

	/// <summary>
	/// Returns null for effect kinds with no icon made at init.
	/// </summary>
	public OtoSkillIcon GetSkillIcon(MstSkillData skillData) {
		if( mySkillIcons.ContainsKey(skillData.effectKind )) {
			return mySkillIcons[skillData.effectKind];
		}else {
			return null;
		}
	}
}
