using UnityEngine;
using System;
using System.Collections.Generic;


#if UNITY_EDITOR
using UnityEditor;
#endif

public class OtoStageConf : ScriptableObject
{
	public float BgmVolume = 1;
	public float SeVolume = 1;
	public float SkillSeVolume = 1; // SEのを別で調整するため

	public float TapVolume = 1;
	
	// 自分のデッキのデータ
	public UserDeckData userDeck = null;

	// 援助キャラ
	private FriendParamData _supportChara;
	public FriendParamData supportChara
	{
		get
		{
			return this._supportChara;
		}
		set
		{
			this._supportChara = value;

			if( this._supportChara == null )
			{
				this.supportCharaRedValue = 0;
				this.supportCharaBlueValue = 0;
				this.supportCharaGreenValue = 0;
			}
			else
			{
				this.supportCharaRedValue   = (int)this._supportChara.mainCenterCharaRedValue;
				this.supportCharaBlueValue  = (int)this._supportChara.mainCenterCharaBlueValue;
				this.supportCharaGreenValue = (int)this._supportChara.mainCenterCharaGreenValue;
			}
		}
	}
	public int supportCharaRedValue{get; private set;}
	public int supportCharaBlueValue{get; private set;}
	public int supportCharaGreenValue{get; private set;}

	public bool isTrainingMode
	{
		get
		{
			switch( this.StageType )
			{
			case STAGE_TYPE.TRAINING:
				return true;
			}
			return false;
		}
	}

    /// <summary>
    /// チューニング画面か
    /// </summary>
    public bool isTuningMode
    {
        get
        {
            switch (this.StageType)
            {
                case STAGE_TYPE.TUNING:
                case STAGE_TYPE.TUNING_CONFILM:
                case STAGE_TYPE.TUNING_REALTIME:
                    return true;
            }
            return false;
        }
    }


    public enum STAGE_TYPE
	{
		TRAINING,
		LIVE,
		TUNING,
		TUNING_CONFILM,
        TUNING_REALTIME,
        NONE,	// ステージ種別が不明（ライブ以外の画面）
    };
	public STAGE_TYPE StageType = STAGE_TYPE.LIVE;
	public string Title = null;
	public string BgmName = null;

    public bool IsSlowDevice = false;
	public bool isPerfectTapMode = false;
	public bool isChangeInnerMarkerColor = false;
	public bool isSampleMode = false;

	// MusicalScore asset script that contains the JSON object for the song
	#if UNITY_EDITOR
	public String MusicalScorePath;
	#endif
	public OtoJsonContainer MusicalScore = null;
	[NonSerialized] public OtoEventData.EventSequence ExpandedMusicalScore;
	[NonSerialized] public OtoEventData.EventSequence ExpandedTimingScore;
	public bool CheckMusicalExpandedScore( OtoEventData.EventSequence sequence ){
		if( sequence.events == null || sequence.events.Length == 0 )
		{
			return false;
		}
		return true;
	}

	// Audio asset that plays during game
	#if UNITY_EDITOR
	public String BgmPath;
	public String SePath;
	#endif
	public AudioClip BgmClip = null;

	// Timeline Shape
	#if UNITY_EDITOR
	public String TimeLinePath;
	#endif
	public OtoTimelineConf[] LoadTimeLine = null;

	private OtoTimelineConf[] _timelineSub;
	public OtoTimelineConf Timeline{
		get {

			if( _timelineSub == null ){
				return TimeLineSub[0];
			}
			AppDebug.Log( "Length:" + LoadTimeLine.Length 
			              + ":" + TimeLineSub.Length );
			return TimeLineSub[0];
		}
	}

	public OtoTimelineConf[] TimeLineSub
	{
		get {
			if( _timelineSub == null || _timelineSub.Length == 0 ){
				ReMakeTimeLineSub();
			}
			return _timelineSub;
		}

		set {
			_timelineSub = value;
		}
	}

	void ReMakeTimeLineSub()
	{
		Debug.Log( "Make:" + LoadTimeLine.Length );
		_timelineSub = new OtoTimelineConf[ LoadTimeLine.Length ];
		for( int i = 0; i < LoadTimeLine.Length; i++ ){
			_timelineSub[i] = LoadTimeLine[i];
		}
	}

	/*! [visual scale multiplier] */
	public float markerScaleRate = 1f;
	public float markerScaleBase{
		get {
			return 70f;
		}
	}
	public float markerScaleMax{
		get {
			return 130f;
		}
	}

	public void SetMarkerSpeed(float value)
	{
		if( _timelineSub == null || _timelineSub.Length == 0 ){
			ReMakeTimeLineSub();
		}

		for( int i = 0; i < _timelineSub.Length; i++ ){
			if( _timelineSub[i] == null ){
				
				Debug.Log( "ReMake");
				ReMakeTimeLineSub();
				break;
			}
		}

		for( int i = 0; i < _timelineSub.Length; i++ ){
			_timelineSub[i].MarkerSpeed = value;
		}
	}

	// Experimental Game Parameters
	#if UNITY_EDITOR
        public String GameParamsPath = "Rhythm/Training/GameParams";
	#endif
	public OtoGameParameters GameParams = null;

	// Character Animator Asset
	#if UNITY_EDITOR
    public String CharLayoutPathCenter = "Rhythm/Training/Layout_center";
	public String CharLayoutPathLeft = "Rhythm/Training/Layout_left";
	public String CharLayoutPathRight = "Rhythm/Training/Layout_right";
	#endif
	public OtoCharLayout CharLayout = null;

	// Character Data
	#if UNITY_EDITOR
	public String CharPlayerPath;
	#endif
	public OtoChar CharPlayer = null;

	public int pinsAddValueRed = 0;
	public int pinsAddValueBlue = 0;
	public int pinsAddValueGreen = 0;
	// 属性特化
	public OtoAttribute StageAttribute = OtoAttribute.NONE;
	// 椎名ソウル
	public int stageSoul = 0;
	// スキル
	public List<MstSkillData> SkillList = new List<MstSkillData>();
	// ブローチスキル
	public List<MstBroochSkillData> BroochSkills = new List<MstBroochSkillData>();
	// メロディストーン使用数
	public int NumMelodicianStones = 0;

	// Prefab containing all UI elements
	#if UNITY_EDITOR
	public String UISetPath;
	#endif
	public GameObject UISet = null;

	// Prefab containing score counter
	#if UNITY_EDITOR
	public String ScoreCounterPath;
	#endif
	public GameObject ScoreCounter = null;

	// Prefab containing overlay combo counter
	#if UNITY_EDITOR
	public String OverlayComboCounterPath;
	#endif
	public GameObject OverlayComboCounter = null;

	// Prefab containing add-on parts for stages
	#if UNITY_EDITOR
	public String StageSetPath;
    public String SubStageSetPath;
	#endif
	public GameObject StageSet = null;
    public GameObject SubStageSet = null;

    // Prefab containing screen cover assets
	#if UNITY_EDITOR
	public String ScreenCoverPath;
	#endif
	public OtoScreenCover ScreenCover = null;

	// Prefab containing particle with self destruct script
	#if UNITY_EDITOR
	public String NormalHitParticlePathLv1;
	public String NormalHitParticlePathLv2;
	public String NormalHitParticlePathLv3;
	public String NormalHitParticlePathLv4;
    #endif

	public OtoLeveledParticleDeleater NormalHitParticleLv1 = null;
	public OtoLeveledParticleDeleater NormalHitParticleLv2 = null;
	public OtoLeveledParticleDeleater NormalHitParticleLv3 = null;
	public OtoLeveledParticleDeleater NormalHitParticleLv4 = null;

	// Prefab containing particle with self destruct script
	#if UNITY_EDITOR
	public String SlideHitParticlePathLv4;
	#endif
	public OtoLeveledParticleDeleater SlideHitParticleLv4 = null;
    #if UNITY_EDITOR
    public String SyncroTapParticlePathLeft;
    public String SyncroTapParticlePathRight;
    #endif
    public OtoLeveledParticleDeleater SyncroTapParticleLeft = null;
    public OtoLeveledParticleDeleater SyncroTapParticleRight = null;
    // Prefab containing particle with self destruct script
    #if UNITY_EDITOR
	public String NormalFinishParticlePath;
	#endif
	public OtoLeveledParticleDeleater NormalFinishParticle = null;

	#if UNITY_EDITOR
	public String FlickHitParticlePathLv2;
	public String FlickHitParticlePathLv3;
	#endif
	public OtoLeveledParticleDeleater FlickHitParticleExprosion = null;
	public OtoLeveledParticleDeleater FlickHitParticleExprositionLv2 = null;

	// Prefab containing score text ui
	#if UNITY_EDITOR
	public String ScoreTextPath;
	#endif
    public GameObject ScoreText = null;

	// Prefab containing timing line marker
	#if UNITY_EDITOR
	public String[] TargetMarkerPaths;
	public String TimingMarkerPath;
	public String TimingLineMarkerPath;
	public String NormalMarkerPath;
	public String LongMarkerPath;
	public String LongFlickMarkerPath;
	public String SlideMarkerPath;
	public String FlickMarkerPath;
	public String FlickHitBulletPath;
	public String RareIconNPath;
	public String RareIconRPath;
	public String RareIconSRPath;
	public String RareIconSSRPath;
	public String RareIconURPath;
	public String RareIconRevNPath;
	public String RareIconRevRPath;
	public String RareIconRevSRPath;
	public String RareIconRevSSRPath;
	public String RareIconRevURPath;
	#endif
	public GameObject[] TargetMarkers = null;
	public GameObject TimingMarker = null;
	public GameObject TimingLineMarker = null;
	public GameObject NormalMarker = null;
	public GameObject LongMarker = null;
	public GameObject LongFlickMarker = null;
	public GameObject SlideMarker = null;
	public GameObject FlickMarker = null;
	public GameObject FlickHitBullet = null;
	public UnityEngine.Sprite slideMarkerSprite = null;
	public UnityEngine.Sprite slideMarkerSpriteRev = null;
	public UnityEngine.Sprite flickMarkerSprite = null;
	public UnityEngine.Sprite flickMarkerSpriteRev = null;

	// アイテム獲得ゲージカラー出現確率（％）
	public int colorItemProbability = 0;

	public Sprite eventGetItemSpriteRed;
	public Sprite eventGetItemSpriteBlue;
	public Sprite eventGetItemSpriteGreen;
	public EventDropItemData[] dropDataList = null;
	public Sprite[] eventGetItemSprites = null;

	
	// Prefab containing lightning with self destruct script
    #if UNITY_EDITOR
    public String DoubleTapEffectInPath;
	public String DoubleTapEffectOutPath;
	public String LongHoldEffectPoolPath;
	public String LongHoldEffectPoolPathDouble;
    #endif
    public OtoLeveledParticleDeleater DoubleTapEffectIn = null;
	public OtoLeveledParticleDeleater DoubleTapEffectOut = null;
	public OtoLeveledParticleDeleater LongHoldEffectPool = null;
	public OtoLeveledParticleDeleater LongHoldEffectPoolDouble = null;

	// ゲージパーティクル用
	public GameObject eventGauge = null;
	public int[] eventGaugeNeedScores = null;

	// Prefab containing all Banners to display hit results
	#if UNITY_EDITOR
	public String RewardBannerLv4GreatPath;
	public String RewardBannerLv3GoodPath;
	public String RewardBannerLv2BadPath;
	public String RewardBannerLv1MissPath;
	#endif
	public GameObject RewardBannerLv4Great = null;
	public GameObject RewardBannerLv3Good = null;
	public GameObject RewardBannerLv2Bad = null;
	public GameObject RewardBannerLv1Miss = null;

	#if UNITY_EDITOR
	public String PerfectSlideRewardBannerLv4Path;
	public String PerfectSlideRewardBannerLv3Path;
	#endif
	public GameObject PerfectSlideRewardBannerLv4 = null;
	public GameObject PerfectSlideRewardBannerLv3 = null;
	
	public int seType = 0;
	public UnityEngine.AudioClip SeTapFever = null;
	public UnityEngine.AudioClip SeTapGreat = null;
	public UnityEngine.AudioClip SeTapGood = null;
	public UnityEngine.AudioClip SeMissed = null;
	public UnityEngine.AudioClip SeTapBad = null;
	public UnityEngine.AudioClip SeTapFinish = null;
	public UnityEngine.AudioClip[] SeLongMarkerHolding = null;
	public UnityEngine.AudioClip SeLongMarkerStart = null;
	public UnityEngine.AudioClip SeSlideJoint = null;
	public UnityEngine.AudioClip SeFlickFlash = null;
	public UnityEngine.AudioClip SeSkillFire = null;

	public int needScoreSS;
	public int needScoreS;
	public int needScoreA;
	public int needScoreB;
	public int needScoreC;
	
	#if UNITY_EDITOR
    public String judgeUpSkillIconPath;
	public String comboContinueSkillIconPath;
	public String judgeWideSkillIconPath;
	public String judgeWideAndScoreDownSkillIconPath;
	public String judgeNarrowSkillIconPath;
	public String scoreUpSkillIconPath;
	public String voltageUpSkillIconPath;
    #endif
	public OtoSkillIcon judgeUpSkillIcon = null;
	public OtoSkillIcon comboContinueSkillIcon = null;
	public OtoSkillIcon judgeWideSkillIcon = null;
	public OtoSkillIcon judgeWideAndScoreDownSkillIcon = null;
	public OtoSkillIcon judgeNarrowSkillIcon = null;
	public OtoSkillIcon scoreUpSkillIcon = null;
	public OtoSkillIcon voltageUpSkillIcon = null;
	
	// リザルト時の発動スキル表示画面
	#if UNITY_EDITOR
	public String fullComboSkillEffectAnimatorPath;
	public String perfectComboSkillEffectAnimatorPath;
	#endif
	public OtoResultSkillEffect fullComboSkillEffectAnimator = null;
	public OtoResultSkillEffect perfectComboSkillEffectAnimator = null;
	
	#if UNITY_EDITOR
	// ディクショナリはシリアライズできないのでパスの文字列でシリアライズする
	public List<int> assistItemIdx = new List<int>();
	public List<string> assistItemPath = new List<string>();
	#endif
	public Dictionary<int, OtoAssistItemIcon> assistItemIcons;

	#region スマホ向け機能追加により、それまでの色んなdefineや環境差異を吸収していたものを実装
	[NonSerialized]
	public bool EnableDebug = false;
	[NonSerialized]
	public bool EnableDebugMonitor = false;
	[NonSerialized]
	public bool EnableTapArea = false;
	[NonSerialized]
	public bool EnableSkillTriggerButton = false;
	[NonSerialized]
	public bool EnablePauseButton = false;
	[NonSerialized]
	public bool EnableAutoSkillTrigger = false;
	[NonSerialized]
	public bool EnableSkillGauge = false;
	[NonSerialized]
	public bool EnableSkillCheat = false;
	[NonSerialized]
	public bool EnableScoreboard = false;
	[NonSerialized]
	public bool EnableTimingHelper = false;
	[NonSerialized]
	public bool EnableFlavoredTimingHelper = false;
	[NonSerialized]
	public bool EnableStageSet = false;
	[NonSerialized]
	public bool EnableAttributeMarkers = false;
	[NonSerialized]
	public bool EnableMarkerParticle = false;
	[NonSerialized]
	public bool EnableLv1FixedMarkerParticle = false;
	[NonSerialized]
	public bool EnableSWFCharAnimation = false;
	[NonSerialized]
	public bool EnableTimeline = false;
	[NonSerialized]
	public bool EnableScreenCover = false;
	#endregion

	// ムービー再生うんぬんはTrackNumber = 1：ライブ演奏画面にのみ施す
	public bool isPlayMovie = true;
	public int TrackNumber = 1;

	// ゲインアクションしたときに表示するパーティクル
	public Sprite rareIconN = null;
	public Sprite rareIconR = null;
	public Sprite rareIconSR = null;
	public Sprite rareIconSSR = null;
	public Sprite rareIconUR = null;

	public Sprite rareIconRevN = null;
	public Sprite rareIconRevR = null;
	public Sprite rareIconRevSR = null;
	public Sprite rareIconRevSSR = null;
	public Sprite rareIconRevUR = null;
	
	public Color TimelineColor = Color.cyan;
	
	public int getItemBoader = 3;
	public bool useSkill{
		get{
			switch( StageType )
			{
			case STAGE_TYPE.TRAINING:
			case STAGE_TYPE.TUNING:
			case STAGE_TYPE.TUNING_CONFILM:
			case STAGE_TYPE.TUNING_REALTIME:
				return false;
			}
			return true;
		}
	}
	
	public string bestFeverMovieName = string.Empty;
	public string normalFeverMovieName = string.Empty;

	public Sprite getRareIcon(bool isLeft, int rareValue){
		
		switch( rareValue ){
			
		case 1:
			return isLeft ? rareIconN : rareIconRevN;

		case 2:
			return isLeft ? rareIconR : rareIconRevR;
			
		case 3:
			return isLeft ? rareIconSR : rareIconRevSR;

		case 4:
			return isLeft ? rareIconSSR : rareIconRevSSR;
			
		default:
			return isLeft ? rareIconUR : rareIconRevUR;
		}
	}





	public void DontDestroyOnLoad()
	{
	}





	public void FillInDefaultValues( OtoStageConf def )
	{
		this.markerScaleRate = def.markerScaleRate;

		if (this.Title == null) this.Title = def.Title;

		if (this.BgmName == null) this.BgmName = def.BgmName;

		if (!this.MusicalScore) this.MusicalScore = def.MusicalScore;
		if (!this.BgmClip) this.BgmClip = def.BgmClip;
		
		if (this.LoadTimeLine == null) this.LoadTimeLine = def.LoadTimeLine;
				
		
		if (!this.CharLayout) this.CharLayout = def.CharLayout;
		if (!this.CharPlayer) this.CharPlayer = def.CharPlayer;
		if (!this.GameParams) this.GameParams = def.GameParams;
		if (!this.UISet) this.UISet = def.UISet;
		if (!this.ScoreCounter) this.ScoreCounter = def.ScoreCounter;
		if (!this.OverlayComboCounter) this.OverlayComboCounter = def.OverlayComboCounter;
		if (!this.StageSet) this.StageSet = def.StageSet;
		if (!this.SubStageSet) this.SubStageSet = def.SubStageSet;
		if (!this.ScreenCover) this.ScreenCover = def.ScreenCover;
		
		if (!this.NormalHitParticleLv1) this.NormalHitParticleLv1 = def.NormalHitParticleLv1;
		if (!this.NormalHitParticleLv2) this.NormalHitParticleLv2 = def.NormalHitParticleLv2;
		if (!this.NormalHitParticleLv3) this.NormalHitParticleLv3 = def.NormalHitParticleLv3;	
		if (!this.NormalHitParticleLv4) this.NormalHitParticleLv4 = def.NormalHitParticleLv4;
		if (!this.SlideHitParticleLv4) this.SlideHitParticleLv4 = def.SlideHitParticleLv4;
        if (!this.SyncroTapParticleLeft) this.SyncroTapParticleLeft = def.SyncroTapParticleLeft;
        if (!this.SyncroTapParticleRight) this.SyncroTapParticleRight = def.SyncroTapParticleRight;
        if (!this.NormalFinishParticle) this.NormalFinishParticle = def.NormalFinishParticle;

		
		if (!this.FlickHitParticleExprositionLv2) this.FlickHitParticleExprositionLv2 = def.FlickHitParticleExprositionLv2;
		if (!this.FlickHitParticleExprosion) this.FlickHitParticleExprosion = def.FlickHitParticleExprosion;
		if (!this.ScoreText) this.ScoreText = def.ScoreText;
		
		if (this.TargetMarkers == null) this.TargetMarkers = def.TargetMarkers;


		if (!this.TimingMarker) this.TimingMarker = def.TimingMarker;
		if (!this.TimingLineMarker) this.TimingLineMarker = def.TimingLineMarker;
		if (!this.NormalMarker) this.NormalMarker = def.NormalMarker;
		if (!this.LongMarker) this.LongMarker = def.LongMarker;
		if (!this.LongFlickMarker) this.LongFlickMarker = def.LongFlickMarker;
		if (!this.SlideMarker) this.SlideMarker = def.SlideMarker;
		if (!this.FlickMarker) this.FlickMarker = def.FlickMarker;
		if (!this.FlickHitBullet) this.FlickHitBullet = def.FlickHitBullet;

		if (!this.rareIconN) this.rareIconN = def.rareIconN;
		if (!this.rareIconR) this.rareIconR = def.rareIconR;
		if (!this.rareIconSR) this.rareIconSR = def.rareIconSR;
		if (!this.rareIconSSR) this.rareIconSSR = def.rareIconSSR;
		if (!this.rareIconUR) this.rareIconUR = def.rareIconUR;
		if (!this.rareIconRevN) this.rareIconRevN = def.rareIconRevN;
		if (!this.rareIconRevR) this.rareIconRevR = def.rareIconRevR;
		if (!this.rareIconRevSR) this.rareIconRevSR = def.rareIconRevSR;
		if (!this.rareIconRevSSR) this.rareIconRevSSR = def.rareIconRevSSR;
		if (!this.rareIconRevUR) this.rareIconRevUR = def.rareIconRevUR;
		if (!this.flickMarkerSprite) this.flickMarkerSprite = def.flickMarkerSprite;
		if (!this.flickMarkerSpriteRev) this.flickMarkerSpriteRev = def.flickMarkerSpriteRev;
		if (!this.slideMarkerSprite) this.slideMarkerSprite = def.slideMarkerSprite;
		if (!this.slideMarkerSpriteRev) this.slideMarkerSpriteRev = def.slideMarkerSpriteRev;

		if (!this.DoubleTapEffectIn) this.DoubleTapEffectIn = def.DoubleTapEffectIn;
		if (!this.DoubleTapEffectOut) this.DoubleTapEffectOut = def.DoubleTapEffectOut;
		if (!this.LongHoldEffectPool) this.LongHoldEffectPool = def.LongHoldEffectPool;
		if (!this.LongHoldEffectPoolDouble) this.LongHoldEffectPoolDouble = def.LongHoldEffectPoolDouble;

		this.SkillList = def.SkillList;
		


		if (!this.RewardBannerLv4Great) this.RewardBannerLv4Great = def.RewardBannerLv4Great;
		if (!this.RewardBannerLv3Good) this.RewardBannerLv3Good = def.RewardBannerLv3Good;
		if (!this.RewardBannerLv2Bad) this.RewardBannerLv2Bad = def.RewardBannerLv2Bad;
		if (!this.RewardBannerLv1Miss) this.RewardBannerLv1Miss = def.RewardBannerLv1Miss;
		if (!this.PerfectSlideRewardBannerLv4) this.PerfectSlideRewardBannerLv4 = def.PerfectSlideRewardBannerLv4;
		if (!this.PerfectSlideRewardBannerLv3) this.PerfectSlideRewardBannerLv3 = def.PerfectSlideRewardBannerLv3;

		this.seType = def.seType;

		if (!this.SeTapFever) this.SeTapFever = def.SeTapFever;
		if (!this.SeTapGreat) this.SeTapGreat = def.SeTapGreat;
		if (!this.SeTapGood) this.SeTapGood = def.SeTapGood;
		if (!this.SeTapBad) this.SeTapBad = def.SeTapBad;
		if (!this.SeTapFinish) this.SeTapFinish = def.SeTapFinish;
		if (!this.SeMissed) this.SeMissed = def.SeMissed;

		if (this.SeLongMarkerHolding == null || this.SeLongMarkerHolding.Length == 0) this.SeLongMarkerHolding = def.SeLongMarkerHolding;
		if (!this.SeLongMarkerStart) this.SeLongMarkerStart = def.SeLongMarkerStart;
		if (!this.SeSlideJoint) this.SeSlideJoint = def.SeSlideJoint;
		if (!this.SeFlickFlash) this.SeFlickFlash = def.SeFlickFlash;
		if (!this.SeSkillFire) this.SeSkillFire = def.SeSkillFire;



		if (!this.judgeUpSkillIcon) this.judgeUpSkillIcon = def.judgeUpSkillIcon;
		if (!this.comboContinueSkillIcon) this.comboContinueSkillIcon = def.comboContinueSkillIcon;
		if (!this.judgeWideSkillIcon) this.judgeWideSkillIcon = def.judgeWideSkillIcon;
		if (!this.judgeWideAndScoreDownSkillIcon) this.judgeWideAndScoreDownSkillIcon = def.judgeWideAndScoreDownSkillIcon;
		if (!this.judgeNarrowSkillIcon) this.judgeNarrowSkillIcon = def.judgeNarrowSkillIcon;
		if (!this.scoreUpSkillIcon) this.scoreUpSkillIcon = def.scoreUpSkillIcon;
		if (!this.voltageUpSkillIcon) this.voltageUpSkillIcon = def.voltageUpSkillIcon;
		
		
		if (!this.fullComboSkillEffectAnimator) this.fullComboSkillEffectAnimator = def.fullComboSkillEffectAnimator;
		if (!this.perfectComboSkillEffectAnimator) this.perfectComboSkillEffectAnimator = def.perfectComboSkillEffectAnimator;



		this.StageType = def.StageType;
		this.bestFeverMovieName = def.bestFeverMovieName;
		this.normalFeverMovieName = def.normalFeverMovieName;

		this.BgmVolume = def.BgmVolume;
		this.SeVolume = def.SeVolume;
		this.SkillSeVolume = def.SkillSeVolume;
		this.TapVolume = def.TapVolume;

		this.colorItemProbability = def.colorItemProbability;
		this.dropDataList = def.dropDataList;

		this.needScoreSS = def.needScoreSS;
		this.needScoreS = def.needScoreS;
		this.needScoreA = def.needScoreA;
		this.needScoreB = def.needScoreB;
		this.needScoreC = def.needScoreC;

		this.pinsAddValueRed = def.pinsAddValueRed;
		this.pinsAddValueBlue = def.pinsAddValueBlue;
		this.pinsAddValueGreen = def.pinsAddValueGreen;

		this.assistItemIcons = def.assistItemIcons;
	}


	//
	// StaticMethod
	//

	/// <summary>
	/// リアルタイムチューニング用の初期位置を返す
	/// </summary>
	public static OtoTimelineConf[] MakeRealTimeTuningTimeLine(OtoTimelineConf[] timelineSub)
	{
		var offsetPos = new Vector3(0,0);// 初期位置0
		var height = 3716; //春香用の数値。チューニング画面表示後１秒以内のマーカー落下開始に調整
		AppDebug.Log( "pos:" + offsetPos.x + ":" + offsetPos.y );

		return MakeTimeLine(timelineSub, new Vector2[]{offsetPos}, height);
	}

    public static OtoTimelineConf[] MakeTuningTimeLine(OtoTimelineConf[] timelineSub)
    {
        // 初期位置
        var offsetPos = new Vector3(0, 0);
        // 奥。デッキ画面で見えない程度の高さ　-1以下の場合だとバグる場合がある
        var height = 3716; //春香用の数値。チューニング画面表示後１秒以内のマーカー落下開始に調整

        return MakeTimeLine(timelineSub, new Vector2[]{offsetPos}, height);
    }

    public static OtoTimelineConf[] MakeTimeLine( OtoTimelineConf[] timelineSub )
	{
		var offsetPos = new Vector2(-481, -293);
		var flyPos = new Vector2(-291, -428);
		var flyPos2 = new Vector2(291, -428);
		var destPos = new Vector2(481, -293);
		var positions = new []{offsetPos, flyPos, flyPos2, destPos};
		
		var height = 3288; //通常タイムライン時、プレゼントカット上部でマーカーを消える位置に配置する

		return MakeTimeLine(timelineSub, positions, height); 
	}

    public static OtoTimelineConf[] MakeTimeLine(OtoTimelineConf[] timelineSub, Vector2[] timelinePositions, float height)
    {
        var shapeHeadStr = "{\"curves\":[{\"type\":1,\"coords\":";
		var shapeTailStr = "}]}";
		var coordsStr = "[{0},{1}]";
		var coordStr = "\t\t{{\"x\":{0},\"y\":{1}}}";

		var length = timelineSub.Length;
		var timelineConf = new OtoTimelineConf[length];

		for( int i = 0; i < length; i++ ){

			float ioX1 = timelinePositions[i].x;
			float ioY1 = -(timelinePositions[i].y - height);
			
			var timelinePosition1 = string.Format(coordStr, ioX1, ioY1 );
			var timelinePosition2 = string.Format(coordStr, 0, 0);
			var timelinePosition = string.Format(coordsStr, timelinePosition1, timelinePosition2 );
			var shapeJsonStr = shapeHeadStr + timelinePosition + shapeTailStr;

			Debug.Log( shapeJsonStr );
			OtoJsonContainer jsonContainer = (OtoJsonContainer)ScriptableObject.CreateInstance(typeof(OtoJsonContainer));
			jsonContainer.Json = shapeJsonStr;

			OtoTimelineConf tlc = (OtoTimelineConf)ScriptableObject.CreateInstance(typeof(OtoTimelineConf));
			tlc.Shape = jsonContainer;
			tlc.IsReversed = timelineSub[i].IsReversed;
			tlc.MarkerSpeed = timelineSub[i].MarkerSpeed;
			tlc.BeatsPerShape = timelineSub[i].BeatsPerShape;
			tlc.postionInfo = timelinePositions[i];
			
			timelineConf[i] = tlc;
		}
		
		return timelineConf;
	}
}
