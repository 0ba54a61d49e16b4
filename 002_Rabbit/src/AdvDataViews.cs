/*
 * Provides three prefab views for adventure scenes. The first is an actor portrait that fades,
 * scales and moves with tweens and drives its eye and mouth animations. The second is a message
 * balloon that types text, shows a name plate and tracks voice playback. The third is an SD viewer
 * that steps an animator through numbered sequences. Scene data is pushed in through the Init and
 * update methods, and completion is reported back by callbacks when tweens finish or through the
 * shared CommandInfo.isDoing flag.
 */
using UnityEngine;
using System;

/// <summary>
/// キャラクター表示
/// </summary>
public class AdvActorCharaDataView : BaseDataView
{
  /// <summary>キャラクターアクターID</summary>
  public int charaActorId;

  //  ポジション位置
  public int positionType;

  /// <summary> 表情切り替え</summary>
  public int charaFaceType;

  /// <summary> レイヤーパネル</summary>
  public UIPanel panelLayer;

  #region IMAGEVIEW

  /// <summary>体イメージ</summary>
  public GameImageView imageViewBody;

  /// <summary> 影イメージ </summary>
  public GameImageView texShadow;

  /// <summary> カラーフィルター </summary>
  public GameImageView texColorFilter;
  #endregion

  //  キャラのエフェクト再生後プレハブ消去処理
  Action viewEndCallback;
  /// <summary>
  /// Set when a RESET fade-out destroyed the face textures; UpdateActorChara reads it to rebuild
  /// the face animations before showing the actor again, then clears it.
  /// </summary>
  bool isTextureDestory;

  /// <summary> tween Position </summary>
  public TweenPosition twPosition;

  /// <summary> tween Scale </summary>
  public TweenScale twScale;

  /// <summary> tween alpha </summary>
  public TweenAlpha twAlpha;

  /// <summary> 目のアニメーション </summary>
  public CharaFaceAnimation eyeAnimation;

  /// <summary> 口のアニメーション </summary>
  public CharaFaceAnimation mouthAnimation;

  /// <summary> tweenPoisiton </summary>
  public bool isTweenPos;

  /// <summary> キャラクターフェーズアニメータイプ </summary>
  enum FADE_CALLBACK_TYPE
  {
    /// <summary>
    /// Fade-in finished: start the eyes, show the mouth and report completion.
    /// </summary>
    DISPLAY,
    /// <summary>
    /// Fade-out finished for a different actor: load the new images and fade back in.
    /// </summary>
    CHENGE_ACTOR,
    /// <summary>
    /// Fade-out finished with no follow-up: destroy the face textures.
    /// </summary>
    RESET
  }

  /// <summary> キャラ切り替え時の呼び方法を問わずアニメ後の処理を同一にするため </summary>
  FADE_CALLBACK_TYPE fadeCallbackType;

  /// <summary>影が使用されているか</summary>
  public bool isShadow
  {
    get;
    set;
  }

  /// <summary>色フィルターが使用されているか</summary>
  public bool isFilter
  {
    get;
    set;
  }

  /// <summary>フィルターの色</summary>
  public Color filterColor
  {
    get;
    set;
  }

  /// <summary>
  /// コマンドマネージャー直接使用データの初期化
  /// </summary>
  public void Init(MstSceneData mScene, Action viewEndCallback = null)
  {
    // Copies id, position and face from the scene, then loads images, prepares the face animations
    // and starts the fade-in and scale-up; viewEndCallback fires from DisplayAnimationCallback
    // when the 0.3 s fade-in ends.
    charaActorId = mScene.charaActorId;
    positionType = mScene.positionType;
    charaFaceType = mScene.faceType;
    this.viewEndCallback = viewEndCallback;

    //初回必ずfalse
    UtilComponent.SetActive(texShadow.gameObject, false);
    UtilComponent.SetActive(texColorFilter.gameObject, false);

    transform.localPosition = mScene.mstCharaPos.position;

    SetCharaImage(mScene.charaActorId);

    InitFaceAnimation();

    // The fade-in is of type DISPLAY, so eye playback and the end callback wait for the tween to
    // finish.
    DisplayAnimation(true, false);
    ScaleAnimation(true);
  }

  /// <summary>
  /// 初回のみのキャラ初期化
  /// </summary>
  public void Init(int charaActorId)
  {
    // Unlike the scene overload, this records only the id and waits for the actor's package to be
    // downloaded and bound before loading the body image.
    this.charaActorId = charaActorId;

    //キャラクターアクターのアセット更新に必要
    ResourceDownLoad res = new ResourceDownLoad(delegate (AccessKeeper accessKeeper)
    {
      //キャラクターアクターのアセットに必要
      var pkgName = string.Format(APP_DEFINE.FILE.FORMAT_CPK_CHARA_ACTOR, this.charaActorId);

      // The package is bound as TEMP; on success the body image loads, and on failure an
      // AppException with FE31102 is thrown from the failure callback.
      AppMgrs.fileCri.BindCpk(pkgName, () =>
      {
        SetCharaImage(this.charaActorId);
      }, () =>
      {
        throw new AppException(APP_DEFINE.ERROR.FE31102);
      },
        CriFileManager.BIND_TYPE.TEMP);
    });

    //キャラクターに必要なcpk追加
    res.AddAdvCpk(Cache.mst.charaActor[charaActorId]);

    //DL開始
    AppMgrs.access.AccessKeeperSet(res, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
  }

  /// <summary>
  /// キャラの更新
  /// </summary>
  public void UpdateActorChara(MstSceneData mScene, Action viewEndCallback = null)
  {
    // 上書きしておいた処理の更新
    twAlpha.onFinished.Clear();
    // Clearing onFinished above matters for move commands, which start no fade, so a fade callback
    // left from an earlier command cannot fire with the new viewEndCallback.
    this.viewEndCallback = viewEndCallback;

    //表情チェンジはテクスチャ更新無しのため
    bool isFaceTypeChenge = !(this.charaFaceType == mScene.faceType);

    //アクター共通
    this.positionType = mScene.positionType;
    // The face type is overwritten before the branches so InitFaceAnimation below uses the new
    // face; isFaceTypeChenge was already taken from the old value.
    this.charaFaceType = mScene.faceType;

    //アクター変更
    if (charaActorId != mScene.charaActorId)
    {
      // A different actor fades out with CHENGE_ACTOR, and DisplayAnimationCallback then loads the
      // new actor and fades back in, so viewEndCallback fires only after that second, fade-in
      // tween.
      this.charaActorId = mScene.charaActorId;

      ResetFaceAnimationPart(true, true);

      DisplayAnimation(false, true);
    }
    else
    {
      //移動だけの処理
      if (mScene.commandName.Equals("move"))
      {
        // Move only: no fade or scale runs here, and this just registers the position tween's
        // finish handler, which clears isTweenPos and reports completion; MoveAnimation starts the
        // tween.
        isTweenPos = true;
        twPosition.SetOnFinished(new EventDelegate.Callback(() =>
        {
          isTweenPos = false;
          //コマンドマネージャーから呼ばれてたら実行
          if (this.viewEndCallback != null) { this.viewEndCallback(); }
        }));
      }
      else
      {
        // face_stop keeps the face textures as they are unless a RESET fade destroyed them.
        if (mScene.commandName == "face_stop")
        {
          // Textures are rebuilt only after a RESET destroyed them; the face type is not compared
          // for this command.
          if (isTextureDestory)
          {
            ResetFaceAnimationPart(true, true);
            InitFaceAnimation();
          }
          isTextureDestory = false;
        }
        else//スキップせずに再生するコマンド時はキャラクターイメージ再読み込み
        {
          // Other commands rebuild the face only if the face type changed or the textures were
          // destroyed; for example, same actor and face 3 to 3 with textures intact goes straight
          // to the fade-in.
          if (isFaceTypeChenge || isTextureDestory)
          {
            isTextureDestory = false;
            ResetFaceAnimationPart(true, true);
            //顔は更新予定
            InitFaceAnimation();
          }
        }

        // The fade-in is of type DISPLAY: eye playback, mouth activation and viewEndCallback
        // happen when it finishes.
        DisplayAnimation(true);
        ScaleAnimation(true);
      }
    }
  }


  /// <summary>
  /// 口パク初期化
  /// </summary>
  public void ResetFaceAnimationPart(bool isEye = true, bool isMouth = true)
  {
    // Stops each chosen animation and clears its part list; every call inside this class passes
    // true for both.
    if (isEye)
    {
      eyeAnimation.Stop(0, 0);
      eyeAnimation.ResetPartList();
    }

    if (isMouth)
    {
      mouthAnimation.Stop(0, 0);
      mouthAnimation.ResetPartList();
    }
  }

  #region protected

  /// <summary>
  /// キャラの絵を探す
  /// </summary>
  protected void SetCharaImage(int charaActorId)
  {
    // Id 0 loads nothing and also skips the shadow and filter setup.
    if (charaActorId == 0) { return; }
    //体
    if (imageViewBody != null)
    {
      // Body, shadow and filter all load the same image name, formatted from the actor id with 0
      // as second argument.
      imageViewBody.LoadImageName(string.Format(ADVENTURE_DEFINE.formatCharaActor, charaActorId, 0), true);
    }

    // Shadow first, then filter: each hides the other when enabled, so with both flags set the
    // filter stays visible and the shadow is hidden.
    InitShadow();

    InitFilter();
  }

  /// <summary>
  /// 顔アニメーション準備
  /// </summary>
  protected void InitFaceAnimation(Action mouthCallback = null)
  {
    // Eye and mouth are initialized only if the master face data has an entry for this actor and
    // face type; otherwise neither is touched.
    if (Cache.mst.charaFace.ContainsKey(charaActorId)
      && Cache.mst.charaFace[charaActorId].ContainsKey(charaFaceType))
    {
      eyeAnimation.Init(charaActorId, charaFaceType);
      mouthAnimation.Init(charaActorId, charaFaceType, mouthCallback);
    }
  }

  /// <summary>
  /// シャドウ初期化処理
  /// </summary>
  public void InitShadow()
  {
    // Does nothing unless isShadow is already set when SetCharaImage runs.
    if (!isShadow)
      return;

    texShadow.LoadImageName(string.Format(ADVENTURE_DEFINE.formatCharaActor, charaActorId, 0), true);

    UtilComponent.SetActive(texShadow.gameObject, isShadow);
    UtilComponent.SetActive(texColorFilter.gameObject, false);
  }

  /// <summary>
  /// フィルター初期化処理
  /// </summary>
  public void InitFilter()
  {
    // Does nothing unless isFilter and filterColor are already set when SetCharaImage runs.
    if (!isFilter)
      return;

    texColorFilter.LoadImageName(string.Format(ADVENTURE_DEFINE.formatCharaActor, charaActorId, 0), true);

    UtilComponent.SetTexture(texColorFilter.texture, filterColor);

    UtilComponent.SetActive(texColorFilter.gameObject, isFilter);
    UtilComponent.SetActive(texShadow.gameObject, false);
  }

  /// <summary>
  /// 表示的なアニメーション
  /// </summary>
  public void DisplayAnimation(bool isForward = true, bool isActorChenge = false)
  {
    // Forward fades in; backward fades out and first stops both face animations.
    if (isForward)
    {
      fadeCallbackType = FADE_CALLBACK_TYPE.DISPLAY;
    }
    else
    {
      ResetFaceAnimationPart(true, true);
      // CHENGE_ACTOR comes only from UpdateActorChara's actor switch; every other backward call,
      // such as the scene change clearing actors, gets RESET.
      if (isActorChenge)
      {
        fadeCallbackType = FADE_CALLBACK_TYPE.CHENGE_ACTOR;
      }
      else
      {
        //基本的にこっち使用される
        fadeCallbackType = FADE_CALLBACK_TYPE.RESET;
      }
    }

    // fadeCallbackType is a single field, so starting a new fade before the last one finishes
    // changes how that earlier fade is handled; the duration is set on each call because one tween
    // serves both directions.
    twAlpha.SetOnFinished(new EventDelegate.Callback(DisplayAnimationCallback));
    twAlpha.duration = 0.3f;
    twAlpha.Play(isForward);
  }

  /// <summary>
  /// フェードコールバック
  /// </summary>
  private void DisplayAnimationCallback()
  {
    // Runs when the alpha tween ends in either direction and acts on the type stored by the latest
    // DisplayAnimation call.
    switch (fadeCallbackType)
    {
    case FADE_CALLBACK_TYPE.DISPLAY:
      eyeAnimation.Play();
      UtilComponent.SetActive(mouthAnimation.gameObject, true);
      if (viewEndCallback != null) { viewEndCallback(); }
      break;

    // The new id set in UpdateActorChara is loaded while the view is invisible, then a DISPLAY
    // fade-in starts, which in turn fires viewEndCallback.
    case FADE_CALLBACK_TYPE.CHENGE_ACTOR:
      SetCharaImage(charaActorId);
      InitFaceAnimation();

      DisplayAnimation(true, false);
      ScaleAnimation(true);
      break;

    case FADE_CALLBACK_TYPE.RESET:
      // Destroys the face texture assets, not the components; isTextureDestory makes the next
      // UpdateActorChara rebuild them.
      Destroy(eyeAnimation.texFaceAnim.mainTexture);
      Destroy(mouthAnimation.texFaceAnim.mainTexture);
      isTextureDestory = true;
      break;
    }
  }

  /// <summary>
  /// 拡大させるアニメーション
  /// </summary>
  public void ScaleAnimation(bool isForward = true)
  {
    // Forward plays toward the tween's end and backward toward its start;
    // AdvUiComponent.ActorFaceAinmCheck passes false for every actor except the one at the current
    // position.
    twScale.duration = 0.3f;
    twScale.Play(isForward);
  }

  /// <summary>
  /// 移動系のアニメーション
  /// </summary>
  public void MoveAnimation(int fromPos, int toPos, float speed)
  {
    // fromPos and toPos are keys into the master position table and speed is the duration; for
    // example MoveAnimation(1, 3, 0.5f) tweens between those two stored positions over half a
    // second.
    twPosition.from = Cache.mst.charaPosition[fromPos].position;
    twPosition.to = Cache.mst.charaPosition[toPos].position;
    twPosition.duration = speed;
    isTweenPos = true;
    UITweener.Begin<TweenPosition>(twPosition.gameObject, speed);
  }

  /// <summary>
  /// 移動系初期化
  /// </summary>
  public void SkipAnimationEffect()
  {
    // Acts only while a move is marked running; restarting the position tween with duration 0
    // sends it straight to its end.
    if (isTweenPos)
    {
      isTweenPos = false;
      UITweener.Begin<TweenPosition>(twPosition.gameObject, 0f);
    }
  }
  #endregion
}

/// <summary>
/// 吹き出し表示
/// </summary>
public class AdvMessageDataView : BaseDataView
{
  /// <summary> 名前表示ラベル</summary>
  public UILabel lblName;

  /// <summary> ネームプレートオブジェクト </summary>
  public GameObject objNamePlate;

  /// <summary> ネームプレートの附帯アイコン</summary>
  public UISprite spNamePlateIcon;

  /// <summary> ネームプレートのアイコン</summary>
  public GameImageView iconImageView;

  /// <summary> ネームプレートアイコンバック</summary>
  public UISprite spNamePlateIconBg;

  /// <summary> ネームプレートのバック</summary>
  public UISprite spNamePlateBg;

  /// <summary> 叫びタイプか？</summary>
  public bool isTypeLoud;

  /// <summary> 通常のタイプライター</summary>
  public TypewriterEffect typeWriterNormal;

  /// <summary> 絶叫のタイプライター</summary>
  public TypewriterEffect typeWriterLoud;

  /// <summary> ログ表示のタップ </summary>
  public BoxCollider buttonCollider;

  /// <summary> ログ閉じるボタン</summary>
  public ButtonComponent closeLogModeBtn;

  /// <summary> スピーカーアイコン</summary>
  public SpriteSwitchingComponent spVoiceIcon;

  /// <summary> タップ待ちアニメーター</summary>
  public Animator inputWaitAnim;

  /// <summary> ◇オブジェクト</summary>
  public GameObject objInputWait;

  /// <summary> タイプライター終了 </summary>
  bool isEndText;

  /// <summary> external,cpk内で使用するCUEシート名 </summary>
  public string cureName;

  /// <summary> ボイスの有無判定 </summary>
  public bool isVoice;

  /// <summary> ボイスのステート </summary>
  public ADVENTURE_DEFINE.VOICE_STATE voiceState;

  /// <summary> ログ表示専用 </summary>
  bool isLog;



  /// <summary>
  /// 画面中どこでも押せるようにするため
  /// </summary>
  public void Update()
  {
    //ログモード時は更新止める
    if (isLog)
    {
      //ログ表示のときは、タイピング終了状態
      if (typeWriterNormal.isActive || typeWriterLoud.isActive)
      {
        // In log mode any running writer is finished at once, so logged lines show in full.
        typeWriterNormal.Finish();
        typeWriterLoud.Finish();
      }
    }

    //ログ中のクローズ押下をする場合のログでのみ
    buttonCollider.enabled = isLog;

    // Only PLAY does work: it switches to END and turns the speaker icon off when the voice source
    // has ended or now plays a different cue than this balloon's; an unknown state returns before
    // the end-of-text check.
    switch (voiceState)
    {
    case ADVENTURE_DEFINE.VOICE_STATE.STOP:
      break;

    case ADVENTURE_DEFINE.VOICE_STATE.PLAY:
      //ボイスを再生が終了
      if (AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.VOICE).IsEnd
        || !AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.VOICE).CurrentCueName.Equals(cureName))
      {
        voiceState = ADVENTURE_DEFINE.VOICE_STATE.END;
        spVoiceIcon.SetViewSpriteImage(false);
      }
      break;

    case ADVENTURE_DEFINE.VOICE_STATE.END:
      break;

    default:
      return;
    }

    // True only when both writers are idle; the hidden one is always inactive because SetBalloonType
    // hides it.
    if (!typeWriterNormal.isActive && !typeWriterLoud.isActive)
    {
      // Raises EndText once per message and never in log mode; Init lowers both the flag and the
      // animator bool for the next message.
      if (!isEndText && !isLog)
      {
        isEndText = true;
        inputWaitAnim.SetBool("EndText", isEndText);
      }
    }
  }


  /// <summary>
  /// メッセージボックスの初期化
  /// </summary>
  public void Init(MstSceneData mScene, bool isLog = false)
  {
    // Rebind resets the input-wait animator before EndText is set false below.
    inputWaitAnim.Rebind();

    this.isLog = isLog;
    isEndText = false;
    inputWaitAnim.SetBool("EndText", isEndText);

    // Balloon type 2 is the shout style; any other value uses the normal writer.
    isTypeLoud = mScene.balloonType == 2;

    // Any {0} in the message is replaced by the user's story name.
    var msg = string.Format(mScene.message, Cache.user.param.storyName);

    //絶叫効果の場合は、色を強制的に付加
    if (isTypeLoud)
    {
      // Only the writer that will be visible gets the text; the other is hidden by SetBalloonType.
      typeWriterLoud.myText = mScene.textColor + msg;
    }
    else
    {
      typeWriterNormal.myText = mScene.textColor + msg;
    }

    // The cue is kept even when voice is off; isVoice below also needs it to be non-empty.
    cureName = mScene.voiceName;

    SetActorName(mScene);
    SetBalloonType(mScene.balloonType);
    // Character stories decide by voiceFlg equal to 1, other stories by the story's isVoice.
    if (Cache.storySelectData.isCharaStory)
    {
      isVoice = Cache.storySelectData.mstCharaStoryData.voiceFlg == 1 && !string.IsNullOrEmpty(cureName);
    }
    else
    {
      isVoice = Cache.storySelectData.mStory.isVoice && !string.IsNullOrEmpty(cureName);
    }
    UtilComponent.SetActive(spVoiceIcon.gameObject, isVoice);
    // The tap-wait marker is hidden in log mode.
    UtilComponent.SetActive(objInputWait, !isLog);
  }

  /// <summary>
  /// メッセージ送る速さを設定
  /// </summary>
  public void InitTextSpeed(int textSpeed)
  {
    // Both writers get the same rate, so switching balloon type keeps the speed.
    typeWriterNormal.charsPerSecond = textSpeed;
    typeWriterLoud.charsPerSecond = textSpeed;
  }

  /// <summary>
  /// 初期化時の再設定
  /// </summary>
  public void Reset()
  {
    // Clears text, cue and name plate but leaves isVoice, voiceState and the animator's EndText
    // bool as they are.
    typeWriterNormal.myText = string.Empty;
    typeWriterLoud.myText = string.Empty;
    cureName = string.Empty;
    lblName.text = string.Empty;
    UtilComponent.SetActive(objNamePlate, false);
    isEndText = false;
  }

  /// <summary>
  /// アクターのネーム情報を設定
  /// </summary>
  private void SetActorName(MstSceneData mScene)
  {
    int actorid = mScene.charaActorId;
    string actorname = mScene.actorName;

    // With no actor name the plate is hidden and the actor id is never looked up.
    if (string.IsNullOrEmpty(actorname) || actorname == string.Empty)
    {
      lblName.text = string.Empty;
      UtilComponent.SetActive(objNamePlate, false);
      return;
    }

    //ネームプレート番号
    //キャラ用プロフ番号
    int namePlateId = 0;
    int charaProfileId = 0;
    Color mainCol = Color.gray;

    // For normal commands the plate id, profile and type come from master data; an actor missing
    // from it stays MOB_CHARA and so ends up gray with plate 0.
    if (mScene.commandName != "multple_display")
    {
      var charaType = ADVENTURE_DEFINE.CHARA_TYPE.MOB_CHARA;
      if (Cache.mst.charaActor.ContainsKey(actorid) && actorid >= 0)
      {
        namePlateId = Cache.mst.charaActor[actorid].namePlateId;
        charaProfileId = Cache.mst.charaActor[actorid].charaProfileId;
        charaType = Cache.mst.charaActor[actorid].charaType;
      }

      if (Cache.mst.charaProfile.ContainsKey(charaProfileId))
      {
        mainCol = Cache.mst.charaProfile[charaProfileId].mainCol;
      }

      // The main hero is overridden with plate 999 and a fixed pink; mobs with plate 0 and gray;
      // other types keep their master plate and profile color.
      if (charaType == ADVENTURE_DEFINE.CHARA_TYPE.MAIN_HERO)
      {
        namePlateId = 999;
        //・ネーム指定　255/160/167
        mainCol = Util.ConvertColor(255, 160, 167, 255);
      }
      else if (charaType == ADVENTURE_DEFINE.CHARA_TYPE.MOB_CHARA)
      {
        namePlateId = 0;
        mainCol = Color.gray;
      }

    }
    else
    {
      //指示者とかの場合
      //・ネーム指定　255/160/167
      mainCol = Util.ConvertColor(255, 160, 167, 255);
    }

    UtilComponent.SetActive(objNamePlate, true);
    // The actor name is formatted with the story name, like the message.
    UtilComponent.SetLabel(lblName, string.Format(actorname, Cache.user.param.storyName));

    //アイコン画像は
    UtilComponent.SetActive(iconImageView, namePlateId > 0);
    // Any non-zero plate id loads an icon, 999 included; 0 hides it.
    if (iconImageView != null && namePlateId != 0)
    {
      UtilComponent.SetActive(iconImageView, true);
      iconImageView.LoadStoryNamePlateImage(namePlateId);
    }
    else
    {
      UtilComponent.SetActive(iconImageView, false);
    }

    // Icon background and plate background share the same color.
    UtilComponent.SetSprite(spNamePlateIconBg, mainCol);
    UtilComponent.SetSprite(spNamePlateBg, mainCol);
  }

  /// <summary>
  /// 叫びタイプか通常タイプの設定
  /// </summary>
  private void SetBalloonType(int ballonType)
  {
    // Exactly one writer object stays active: the loud one for type 2, the normal one otherwise.
    bool isLoud = ballonType == 2;

    UtilComponent.SetActive(typeWriterNormal.gameObject, !isLoud);
    UtilComponent.SetActive(typeWriterLoud.gameObject, isLoud);
  }

  //  ボイスの再生
  public void OnVoicePlayBack()
  {
    // With the user's voice option off nothing plays and voiceState is left as it was.
    if (!Cache.kvsOption.isAdventurePlayVoice)
      return;

    if (isVoice && !string.IsNullOrEmpty(cureName))
    {
      AppMgrs.audio.PlayVoice(cureName);
      // PLAY makes Update watch the voice source until it ends or switches cue.
      voiceState = ADVENTURE_DEFINE.VOICE_STATE.PLAY;

      if (isLog)
      {
        // The speaker icon is lit only in log mode; Update turns it off when the voice ends.
        spVoiceIcon.SetViewSpriteImage(true);
      }
    }
  }
}
/// <summary>
/// SD処理用ビュアー
/// </summary>
public class SDAdventureViewer : PrefabBehaviour
{
  /// <summary>
  /// タイプライター
  /// </summary>
  public TypewriterEffect typeWriterEffect;

  /// <summary>
  /// アニメーター
  /// </summary>
  public Animator animator;

  /// <summary>
  /// 音声再生アイコン
  /// </summary>
  [SerializeField]
  GameObject reVoiceButton;

  /// <summary>
  /// 背景画像
  /// </summary>
  [SerializeField]
  GameImageView bgImageView;

  /// <summary>
  /// アバターアニメーター
  /// </summary>
  [SerializeField]
  MultipleAvatarAnimator multipleAvatarAnimator;

  /// <summary>
  /// 現在の背景テクスチャ名
  /// </summary>
  string bgFileName = string.Empty;

  /// <summary>
  /// SDの吹き出しのパネル
  /// </summary>
  public UIPanel baloonPanel;

  /// <summary>
  /// シーケンス数上限
  /// </summary>
  [SerializeField]
  int maxSequence;

  /// <summary>
  /// コマンドの引き継ぎ情報
  /// </summary>
  CommandInfo commandInfo;

  /// <summary>
  /// アドベンチャーのメッセージ情報
  /// </summary>
  AdvInfoManeger advInfoManager;

  /// <summary>
  /// 現在のシーケンス
  /// </summary>
  int sequence;

  /// <summary>
  /// SDのタップ処理
  /// </summary>
  System.Action OnAdventureTap;

  /// <summary>
  /// 再生ボイス名
  /// </summary>
  string cueName;

  /// <summary>
  /// ステートのハッシュ
  /// </summary>
  int endAnimStateHash;

  /// <summary>
  /// 前提初期化処理
  /// </summary>
  /// <param name="commandInfo">プレハブ呼び出しの状態受け渡し用データ</param>
  /// <param name="backgroundTexture">背景データ</param>
  public void Init(CommandInfo commandInfo, Texture backgroundTexture, System.Action onTap)
  {
    // Must run before the view appears, since the other methods use commandInfo, advInfoManager
    // and OnAdventureTap directly.
    this.commandInfo = commandInfo;
    this.advInfoManager = commandInfo.advInfoMgr;
    this.OnAdventureTap = onTap;

    // 現在の背景を設定しておく
    this.bgImageView.isTexture2DCash = true;
    this.bgImageView.texture.mainTexture = backgroundTexture;

    typeWriterEffect.charsPerSecond = Cache.kvsOption.textSpeedVolume;
    // Hash of the end state, compared in NextSequence so EndAnim is not triggered again once the
    // animator is there.
    endAnimStateHash = Animator.StringToHash("Base Layer.End");
  }

  /// <summary>
  /// The animator starts at the current counter, 0 for a fresh viewer.
  /// </summary>
  protected override void ViewActionWillApper()
  {
    //アニメーション（シーケンス）再生
    animator.SetInteger("Sequence", sequence);
    ViewDidApper();
  }

  /// <summary>
  /// 次のシーケンスへ
  /// </summary>
  public void NextSequence()
  {
    // With maxSequence 3, for example, the fourth call sets Sequence to 4 and, unless the animator
    // is already in Base Layer.End, marks the command busy, resets the message and fires EndAnim.
    sequence++;
    animator.SetInteger("Sequence", sequence);

    //コマンドマネージャで設定しておいたSDparentコライダー押下処理を呼ぶ＞シーケンス調整
    if (sequence > maxSequence)
    {
      //終了ステート
      if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash != endAnimStateHash)
      {
        commandInfo.isDoing = true;

        //メッセージ消えないようにする
        advInfoManager.latestMessage.Reset();
        //コライダー有効化
        animator.SetTrigger("EndAnim");
      }
    }

    // Scene data is refreshed on every call, including calls past the last sequence.
    SetSceneData();
  }

  /// <summary>
  /// SDの情報を更新
  /// </summary>
  public void SetSceneData()
  {
    // Reads whatever scene the info manager currently holds.
    var mScene = advInfoManager.currentMstScene;

    cueName = mScene.voiceName;

    // A spine parameter holds a JSON list; each entry's param string is sent as an AnimationEvent
    // to the avatar animator, and without it all avatar animations are reset.
    if (mScene.parameterData != null && mScene.parameterData.ContainsKey("spine"))
    {
      // One AnimationEvent is reused for every entry, with only its string parameter changed.
      var anim = new AnimationEvent();

      foreach (AppData appData in MiniJsonData.Deserialize((string) mScene.parameterData["spine"]))
      {
        anim.stringParameter = (string) appData["param"];
        multipleAvatarAnimator.PlayAvatarAnimation(anim);
      }
    }
    else
    {
      multipleAvatarAnimator.ResetAllAvatarAnimation();
    }

    //背景変更
    ChangeBackground(mScene);

    // テキスト設定
    if (!string.IsNullOrEmpty(mScene.message))
    {
      // An empty message leaves the previous text on screen.
      typeWriterEffect.myText =
        mScene.textColor
        + string.Format(mScene.message, Cache.user.param.storyName);
    }

    bool isVoice = false;

    if (Cache.storySelectData.isCharaStory)
    {
      isVoice = Cache.storySelectData.mstCharaStoryData.voiceFlg == 1 && !string.IsNullOrEmpty(cueName);
    }
    else
    {
      isVoice = Cache.storySelectData.mStory.isVoice && !string.IsNullOrEmpty(cueName);
    }
    // The replay button follows the same voice rule as the message balloon.
    reVoiceButton.SetActive(isVoice);
  }

  /// <summary>
  /// 背景画像と範囲の変更
  /// </summary>
  public void ChangeBackground(MstSceneData sceneData)
  {
    // Loads only when the name is non-empty and differs from the last loaded name; the texture
    // given to Init does not set bgFileName, so the first named image always loads.
    string brFile = sceneData.imageName;

    // 背景設定
    if (!string.IsNullOrEmpty(brFile)
      && !bgFileName.Equals(brFile))
    {
      bgImageView.LoadImageName(brFile);
      bgFileName = brFile;
    }
  }

  /// <summary>
  /// SDビューア―のタップ処理を呼び出す
  /// コライダー
  /// </summary>
  public void OnTapSD()
  {
    // Forwards to the tap handler given to Init.
    OnAdventureTap();
  }

  /// <summary>
  /// 音声再生処理
  /// </summary>
  public void RePlayVoice()
  {
    // Plays whenever a cue is set, without checking the user's voice option as the balloon's
    // OnVoicePlayBack does.
    if (!string.IsNullOrEmpty(cueName))
    {
      AppMgrs.audio.PlayVoice(cueName);
    }
  }

  /// <summary>
  /// アニメーションイベント用SD演出開始呼び出し
  /// </summary>
  public void StartSDView()
  {
    // Clearing isDoing lets commands proceed while the SD plays; OnEndAnim sets it back.
    commandInfo.isDoing = false;
  }

  /// <summary>
  /// アニメーションイベント用SD終了呼び出し
  /// </summary>
  public void OnEndAnim()
  {
    commandInfo.isDoing = true;
  }

  /// <summary>
  /// アニメーションイベント用SD終了呼び出し
  /// </summary>
  public void EndSDView()
  {
    //コマンドの終了処理
    ViewWillDestroy((_) =>
    {
      // After the view's destroy step, the SD and busy flags are cleared and the tap handler runs
      // once more so the adventure can move to the next scene.
      commandInfo.isSDPlay = false;
      //次シーンに行けるように動的変数を初期化
      commandInfo.isDoing = false;
      OnAdventureTap();
    });
  }
}
