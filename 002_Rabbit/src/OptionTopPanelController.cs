/*
 * Runs the option screen panel. In its prep step it fills static labels. Each time it appears, it
 * builds lookup tables of on/off sprite pairs, copies the stored option values from
 * Cache.kvsOption into the sliders, switches and labels, and opens the normal tab. UI callbacks
 * write changes back to Cache.kvsOption and apply volumes to AppMgrs.audio as they happen. Name
 * edits, the review check and file deletion go through dialogs and API calls. Only one tab object
 * is active at a time, and every flag switch shares one path that writes the stored flag and
 * redraws its sprite pair only when the value really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// オプション：トップのContoroller
/// </summary>
public class OptionTopPanelController : PanelController
{
  //==============================================
  // Parameter
  //==============================================
  //================================
  // public property (Inspectorで編集可能)
  //================================

  //--------
  public UILabel lbPlayerName;
  public UILabel lbStoryName;
  public UILabel lbHomeBgName;

  //--------

  [Header("タブボタン")]
  // オブジェクト
  public GameObject objNormalCategory;
  public GameObject objLiveCategory;
  public GameObject objStoryCategory;
  public GameObject objNotificationCategory;
  public GameObject objEtcCategory;
  public GameObject objSwitchLanguageCategory;

  [Header("音量")]
  // 音量 スライダー
  public UISlider sliderBgmVolume;
  public UISlider sliderSeVolume;
  public UISlider sliderMusicVolume;
  public UISlider sliderVoiceVolume;
  public UISlider sliderTapVolume;
  public UISlider sliderSkillSeVolume;
  /// <summary>
  /// Sample text for the story tab: PlayTextView restarts it by assigning myText again, and
  /// TextSwitchChange sets its charsPerSecond to the chosen text speed.
  /// </summary>
  public TypewriterEffect typeTextSample;

  /// <summary>
  /// spswRotateSetting is indexed by the integer value of Cache.kvsOption.rotateSetting, so its
  /// element order must follow the order of that enum's values.
  /// </summary>
  [Header("画面回転設定")]
  // 画面回転設定 ボタン
  public SpriteSwitchingComponent[] spswRotateSetting;

  [Header("低スペック")]
  // 低スペック　ボタン
  public UILabel lblSpeckName;

  /// 0:通常　1:低スペックモード　2:超低スペックモード
  public string[] strSpeckName;
  /// <summary>
  /// Indexed 0, 1, 2 for normal, low and lowest spec, matching the index that SpecSwitchChange
  /// computes from the two stored flags.
  /// </summary>
  public SpriteSwitchingComponent[] spswSpecSwitchList;

  [Header("ムービー")]
  // ムービー表示　ボタン
  public SpriteSwitchingComponent spswMovieSwitchOn;

  public SpriteSwitchingComponent spswMovieSwitchOff;

  [Header("マーカーの色変更")]
  // マーカーの色変更設定　ボタン
  public SpriteSwitchingComponent spswMarkerLineColorSwitchOn;

  public SpriteSwitchingComponent spswMarkerLineColorSwitchOff;

  /// <summary>
  /// Element i of the text speed switch list stands for APP_DEFINE.STORY.TEXT_SPEED[i];
  /// SetStoryData and TextSwitchChange both rely on this one-to-one order.
  /// </summary>
  [Header("テキスト表示速度")]
  // テキスト表示速度　ボタン
  public SpriteSwitchingComponent[] spswTextSwitchList;

  [Header("ボイスDL")]
  // ボイスDL　ボタン
  public SpriteSwitchingComponent spswVoiceDownloadSwitchOn;

  public SpriteSwitchingComponent spswVoiceDownloadSwitchOff;

  [Header("プッシュ通知")]
  // プッシュ通知　ボタン
  public SpriteSwitchingComponent spswNotificationLifeOn;

  public SpriteSwitchingComponent spswNotificationLifeOff;
  public SpriteSwitchingComponent spswNotificationYellOn;
  public SpriteSwitchingComponent spswNotificationYellOff;
  public SpriteSwitchingComponent spswNotificationPuddingOn;
  public SpriteSwitchingComponent spswNotificationPuddingOff;

  [Header("言語切替")]
  public SwitchLanguageListView switchLanguage;

  [Header("共通")]
  // スクロールビュー
  public UIScrollView scrollView;

  [Header("初期設定ラベル")]
  public UILabel lblTabNormal;

  public UILabel lblTabLive;
  public UILabel lblTabStory;
  public UILabel lblTabNotification;
  public UILabel lblTabDisplay;
  public UILabel lblPlayerName;
  public UILabel lblStoryName;
  public UILabel lblBgmVolume;
  public UILabel lblSeVolume;
  public UILabel lblVoiceVolume;
  public UILabel lblHomeBg;
  public UILabel lblNotice;
  public UILabel lblMusicVolume;
  public UILabel lblTapVolume;
  public UILabel lblSkillVolume;
  public UILabel lblMovieEffect;
  public UILabel lblTuning;
  public UILabel lblMarkerColor;
  public UILabel lblTextSpeed;
  public UILabel lblSlow;
  public UILabel lblFast;
  public UILabel lblVoiceDownload;
  public UILabel lblNotificationTitle;
  public UILabel lblNotificationLife;
  public UILabel lblNotificationYell;
  public UILabel lblNotificationPudding;
  public UILabel lblNotificationCaution;
  public UILabel lblGoReview;
  public UILabel lblDisplayRotate;
  public UILabel lblDisplayRotateMessage;
  public UILabel lblDisplayRotateAuto;
  public UILabel lblDisplayRotateLeft;
  public UILabel lblDisplayRotateRight;

  public UILabel[] lblChange;

  public UILabel[] lblSetDefault;

  public UILabel lblHighBtn;
  public UILabel lblMiddleBtn;
  public UILabel lblLowBtn;

  public UILabel[] lblExcuteBtn;

  [Header("オフショア用 言語切り替え・レビューボタン")]
  public UILabel lblSwitchLanguage;
  public GameObject objReview;

  public Transform objRotate;

  //================================
  // private property (Inspectorでは編集不可) (Inspector以外から参照したい場合はpublicかCachingクラス経由)
  //================================

  /// スイッチバーボタン
  private IDictionary<string, SpriteSwitchingComponent> spswSwitchOnList;

  /// <summary>
  /// Paired with spswSwitchOnList: both are keyed by the same six AppKvsOption keys and rebuilt in
  /// SetOptionData, so SwitchChange(string, bool) can look up the on and off sprite of one option
  /// by a single key.
  /// </summary>
  private IDictionary<string, SpriteSwitchingComponent> spswSwitchOffList;

  /// <summary>
  /// Colliders that are disabled while a tab switch or the review API call is in progress, so taps
  /// cannot start a second action before the first settles.
  /// </summary>
  public UnityEngine.BoxCollider[] colliders = new UnityEngine.BoxCollider[4];

  /// ストアURL
  private string storeURL;

  /// <summary>
  /// Set from the review API's is_review value and passed to the review dialog; the dialog's decide
  /// action resets it to false.
  /// </summary>
  private bool isReview;

  //==============================================
  // Method
  //==============================================
  //================================
  // Controller base method
  //================================
  /// <summary>
  /// 初期化 ViewDidLoadの前に実行
  /// </summary>
  protected override void ViewActionPrep()
  {
    // タブ
    UtilComponent.SetLabel(this.lblTabNormal, MST_MESSAGE.OPTION.TAB_NORMAL);
    // Only constant message text is assigned here; no cached option values are read, so this step
    // does not depend on SetOptionData having run.
    UtilComponent.SetLabel(this.lblTabLive, MST_MESSAGE.OPTION.TAB_LIVE);
    UtilComponent.SetLabel(this.lblTabStory, MST_MESSAGE.OPTION.TAB_STORY);
    UtilComponent.SetLabel(this.lblTabNotification, MST_MESSAGE.OPTION.TAB_NOTIFICATION);
    UtilComponent.SetLabel(this.lblTabDisplay, MST_MESSAGE.OPTION.TAB_DISPLAY);

    UtilComponent.SetLabel(this.lblPlayerName, MST_MESSAGE.OPTION.PLAYER_NAME);
    UtilComponent.SetLabel(this.lblStoryName, MST_MESSAGE.OPTION.STORY_NAME);
    UtilComponent.SetLabel(this.lblBgmVolume, MST_MESSAGE.OPTION.BGM_VOLUME);
    UtilComponent.SetLabel(this.lblSeVolume, MST_MESSAGE.OPTION.SE_VOLUME);
    UtilComponent.SetLabel(this.lblVoiceVolume, MST_MESSAGE.OPTION.VOICE_VOLUME);
    UtilComponent.SetLabel(this.lblHomeBg, MST_MESSAGE.OPTION.HOME_BG);
    UtilComponent.SetLabel(this.lblNotice, MST_MESSAGE.OPTION.NOTICE);

    UtilComponent.SetLabel(this.lblMusicVolume, MST_MESSAGE.OPTION.MUSIC_VOLUME);
    UtilComponent.SetLabel(this.lblTapVolume, MST_MESSAGE.OPTION.TAP_VOLUME);
    UtilComponent.SetLabel(this.lblSkillVolume, MST_MESSAGE.OPTION.SKILL_VOLUME);
    UtilComponent.SetLabel(this.lblMovieEffect, MST_MESSAGE.OPTION.MOVIE_SETTING_TITLE);
    UtilComponent.SetLabel(this.lblTuning, MST_MESSAGE.OPTION.TUNING_TITLE);
    UtilComponent.SetLabel(this.lblMarkerColor, MST_MESSAGE.OPTION.CHANGE_MARKER_COLOR_TITLE);

    UtilComponent.SetLabel(this.lblTextSpeed, MST_MESSAGE.OPTION.TEXT_SPEED);
    UtilComponent.SetLabel(this.lblSlow, MST_MESSAGE.OPTION.TEXT_SPEED_SLOW);
    UtilComponent.SetLabel(this.lblFast, MST_MESSAGE.OPTION.TEXT_SPEED_FAST);
    UtilComponent.SetLabel(this.lblVoiceDownload, MST_MESSAGE.OPTION.VOICE_DOWNLOAD);

    UtilComponent.SetLabel(this.lblNotificationTitle, MST_MESSAGE.OPTION.TAB_NOTIFICATION);
    UtilComponent.SetLabel(this.lblNotificationLife, MST_MESSAGE.OPTION.NOTIFICATION_LIFE);
    UtilComponent.SetLabel(this.lblNotificationYell, MST_MESSAGE.OPTION.NOTIFICATION_YELL);
    UtilComponent.SetLabel(this.lblNotificationPudding, MST_MESSAGE.OPTION.NOTIFICATION_PUDDING);
    UtilComponent.SetLabel(this.lblNotificationCaution, MST_MESSAGE.OPTION.NOTIFICATION_CAUTION);

    UtilComponent.SetLabel(this.lblGoReview, MST_MESSAGE.OPTION.GO_REVIEW);

    UtilComponent.SetLabel(this.lblDisplayRotate, MST_MESSAGE.OPTION.DISPLAY_ROTATE);
    UtilComponent.SetLabel(this.lblDisplayRotateMessage, MST_MESSAGE.OPTION.DISPLAY_ROTATE_MESSAGE);
    UtilComponent.SetLabel(this.lblDisplayRotateAuto, MST_MESSAGE.OPTION.DISPLAY_ROTATE_AUTO);
    UtilComponent.SetLabel(this.lblDisplayRotateLeft, MST_MESSAGE.OPTION.DISPLAY_ROTATE_LEFT);
    UtilComponent.SetLabel(this.lblDisplayRotateRight, MST_MESSAGE.OPTION.DISPLAY_ROTATE_RIGHT);

    //--------

    for (int i = 0; i < this.lblChange.Length; i++)
    {
      // Every panel that repeats the same button shares one array, so each element gets the same
      // text.
      UtilComponent.SetLabel(this.lblChange[i], MST_MESSAGE.BUTTON.CHANGE);
    }

    for (int i = 0; i < this.lblSetDefault.Length; i++)
    {
      UtilComponent.SetLabel(this.lblSetDefault[i], MST_MESSAGE.OPTION.SET_DEFAULT);
    }

    UtilComponent.SetLabel(this.lblHighBtn, MST_MESSAGE.OPTION.HIGH_SPEC);
    UtilComponent.SetLabel(this.lblMiddleBtn, MST_MESSAGE.OPTION.MID_SPEC);
    UtilComponent.SetLabel(this.lblLowBtn, MST_MESSAGE.OPTION.LOW_SPEC);

    for (int i = 0; i < this.lblExcuteBtn.Length; i++)
    {
      UtilComponent.SetLabel(this.lblExcuteBtn[i], MST_MESSAGE.BUTTON.EXECUTION);
    }

    //--------

    ViewPreped();
  }

  /// <summary>
  /// ビュー起動時のアクション
  /// </summary>
  protected override void ViewActionWillApper()
  {
    // Must run before any switch method, because it builds the key-to-sprite dictionaries that
    // SwitchBool and SwitchChange(string, bool) index into.
    SetOptionData();
    // スクロールビューをリセットする　先頭へ
    NormalCategoryBtn();

    // NormalCategoryBtn returns early when the normal tab is already active, which skips
    // CategoryBtnReset and its scroll reset, so the position is reset here as well.
    this.scrollView.ResetPosition();

    ViewDidApper();
  }

  /// <summary>
  /// ビュー破棄時アクション
  /// </summary>
  protected override void ViewActionWillDisappear()
  {
    // Restores the BGM to the saved volume rather than the slider value and stops any preview
    // music that LiveCategoryBtn started.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = Cache.kvsOption.bgmVolume;
    AppMgrs.audio.StopMusic();
    ViewDidDisappear();
  }

  //================================
  // user method
  //================================
  #region Option

  /// <summary>
  /// 初期化
  /// </summary>
  private void SetOptionData()
  {
    //--------
    // スイッチ グループ化
    IDictionary<string, SpriteSwitchingComponent> addSpsw = new Dictionary<string, SpriteSwitchingComponent>();

    // Maps each boolean option key to its "on" sprite; the key set must match the off table
    // exactly, or SwitchChange(string, bool) throws KeyNotFoundException for the missing key.
    addSpsw.Add(AppKvsOption.KEY.MOVIE_FLG, this.spswMovieSwitchOn);
    addSpsw.Add(AppKvsOption.KEY.CHANGE_INNNER_MARKER_COLOR, spswMarkerLineColorSwitchOn);
    addSpsw.Add(AppKvsOption.KEY.ADVENTURE_VOICE_FLG, spswVoiceDownloadSwitchOn);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, spswNotificationLifeOn);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, spswNotificationYellOn);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, spswNotificationPuddingOn);

    this.spswSwitchOnList = addSpsw;

    // A fresh dictionary is created so the on and off fields never refer to the same instance.
    addSpsw = new Dictionary<string, SpriteSwitchingComponent>();

    addSpsw.Add(AppKvsOption.KEY.MOVIE_FLG, this.spswMovieSwitchOff);
    addSpsw.Add(AppKvsOption.KEY.CHANGE_INNNER_MARKER_COLOR, spswMarkerLineColorSwitchOff);
    addSpsw.Add(AppKvsOption.KEY.ADVENTURE_VOICE_FLG, spswVoiceDownloadSwitchOff);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, spswNotificationLifeOff);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, spswNotificationYellOff);
    addSpsw.Add(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, spswNotificationPuddingOff);

    this.spswSwitchOffList = addSpsw;

    // Each tab is filled from the cache in turn; ResetKvsData reuses these same per-tab methods
    // after clearing one tab's stored values.
    SetNormalData();
    SetLiveData();
    SetStoryData();
    SetNotificationData();
    SetEtcData();
  }

  /// <summary>
  /// 通常タブ設定
  /// </summary>
  void SetNormalData()
  {
    // Sliders are loaded from the stored volumes, then the Save methods below write the same
    // values back and push them to the audio manager, so playback matches the stored settings as
    // soon as the panel opens.
    this.sliderSeVolume.value = Cache.kvsOption.seVolume;
    this.sliderBgmVolume.value = Cache.kvsOption.bgmVolume;
    this.sliderVoiceVolume.value = Cache.kvsOption.voiceVolume;

    BgmSave();
    SeSave();
    VoiceSave();

    UtilComponent.SetLabel(lbPlayerName, Cache.user.param.nickname);
    UtilComponent.SetLabel(lbStoryName, Cache.user.param.storyName);

    var masterHomeCustomBgDataDic = Cache.mst.BackgroundData;
    var homeCustomBgId = Cache.kvsOption.HomeCustomBgId;
    // If the stored background id has no master entry, the name label is hidden instead of showing
    // stale text.
    if (masterHomeCustomBgDataDic.ContainsKey(homeCustomBgId))
    {
      UtilComponent.SetLabel(lbHomeBgName, masterHomeCustomBgDataDic[homeCustomBgId].Name);
    }
    else
    {
      UtilComponent.SetActive(this.lbHomeBgName, false);
    }
  }
  /// <summary>
  /// ライブタブ
  /// </summary>
  void SetLiveData()
  {
    // The spec buttons, movie switch and marker colour switch only redraw from the stored flags
    // here; nothing is written back.
    this.SpecSwitchChange(Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode);
    this.MovieSwitchChange(Cache.kvsOption.isPlayMovie);
    ChangeMarkerLineColorSwitchChange(Cache.kvsOption.isChangeInnerColor);

    this.sliderMusicVolume.value = Cache.kvsOption.musicVolume;
    this.sliderTapVolume.value = Cache.kvsOption.tapVolume;
    this.sliderSkillSeVolume.value = Cache.kvsOption.skillSeVolume;
  }

  /// <summary>
  /// ストーリータブ設定
  /// </summary>
  void SetStoryData()
  {
    // Finds the button index whose TEXT_SPEED entry equals the stored speed; with no match it
    // stays 0, and with duplicate entries the last match wins. For example, a stored speed equal
    // to TEXT_SPEED[2] gives nowBtn 2.
    int nowSpeed = Cache.kvsOption.textSpeedVolume;
    int nowBtn = 0;
    for (int i = 0; i < APP_DEFINE.STORY.TEXT_SPEED.Length; i++)
    {
      if (nowSpeed == APP_DEFINE.STORY.TEXT_SPEED[i])
      {
        nowBtn = i;
      }
    }

    // TextSwitchChange also writes TEXT_SPEED[nowBtn] back to the cache, so an unmatched stored
    // speed is replaced by the speed at index 0.
    this.TextSwitchChange(nowBtn);

    VoiceDownloadSwitchChange(Cache.kvsOption.isAdventurePlayVoice);
  }

  /// <summary>
  /// プッシュ通知設定
  /// </summary>
  void SetNotificationData()
  {
    // プッシュ通知データがなければ作る
    if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG))
    {
      // PUSH_FLG works as a one-time marker: the first time through, the three notification flags
      // are set to false and the marker is set, so later visits skip this block and keep the
      // user's choices.
      Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, false, true);
      Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, false, true);
      Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, false, true);
      Cache.kvsOption.SetBool(AppKvsOption.KEY.PUSH_FLG, true, true);
    }

    // Draws the on/off pairs from the stored flags without writing anything.
    NotificationLifeChange(Cache.kvsOption.useNotificationLife);
    NotificationYellChange(Cache.kvsOption.useNotificationYell);
    NotificationPuddingChange(Cache.kvsOption.useNotificationPudding);
  }

  /// <summary>
  /// 表示タブ設定
  /// </summary>
  private void SetEtcData()
  {
    // 画面回転設定
    RotateSwitchChange();
  }

  /// <summary>
  /// BGMボリュームの保存
  /// </summary>
  public void BgmSave()
  {
    // Stores the slider value and applies it to the audio manager; ChangeBgmValue only changes the
    // source volume while dragging, without storing it.
    Cache.kvsOption.bgmVolume = this.sliderBgmVolume.value;
    AppMgrs.audio.SetBgmVolume(this.sliderBgmVolume.value);
  }

  /// <summary>
  /// SEボリュームの保存
  /// </summary>
  public void SeSave()
  {
    Cache.kvsOption.seVolume = this.sliderSeVolume.value;
    AppMgrs.audio.SetSeVolume(this.sliderSeVolume.value);
  }

  /// <summary>
  /// ボイスボリュームの保存
  /// </summary>
  public void VoiceSave()
  {
    Cache.kvsOption.voiceVolume = this.sliderVoiceVolume.value;
    AppMgrs.audio.SetVoiceVolume(this.sliderVoiceVolume.value);
  }

  /// <summary>
  /// 楽曲ボリュームの保存
  /// </summary>
  public void MusicSave()
  {
    Cache.kvsOption.musicVolume = this.sliderMusicVolume.value;
    AppMgrs.audio.SetMusicVolume(this.sliderMusicVolume.value);
  }

  /// <summary>
  /// タップボリュームの保存
  /// </summary>
  public void TapSave()
  {
    // Only stores the value; the tap volume is heard only when OnReleaseTapSlider plays the tap SE
    // at the slider volume.
    Cache.kvsOption.tapVolume = this.sliderTapVolume.value;
  }

  /// <summary>
  /// スキルSEボリュームの保存
  /// </summary>
  public void SkillSeSave()
  {
    Cache.kvsOption.skillSeVolume = this.sliderSkillSeVolume.value;
  }

  /// <summary>
  /// 通常タブボタン
  /// </summary>
  public void NormalCategoryBtn()
  {
    // Selecting the tab that is already open does nothing, which avoids a needless collider lock
    // and music stop.
    if (objNormalCategory.activeSelf) return;
    CategoryBtnReset();
    this.objNormalCategory.SetActive(true);
  }

  /// <summary>
  /// ライブタブボタン
  /// </summary>
  public void LiveCategoryBtn()
  {
    if (objLiveCategory.activeSelf) return;

    CategoryBtnReset();
    this.objLiveCategory.SetActive(true);

    // CategoryBtnReset has just restored the BGM volume and stopped the music, so the BGM is muted
    // here afterwards and preview track 1 plays at the music slider volume.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = 0;
    AppMgrs.audio.PlayMusic(1);
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.MUSIC).Volume = this.sliderMusicVolume.value;
  }

  /// <summary>
  /// ストーリータブ
  /// </summary>
  public void StoryCategoryBtn()
  {
    if (objStoryCategory.activeSelf) return;

    CategoryBtnReset();
    this.objStoryCategory.SetActive(true);

    // Assigning the sample text restarts the typewriter so the chosen speed can be seen straight
    // away.
    typeTextSample.myText = MST_MESSAGE.OPTION.SAMPLE_TEXT;
  }

  /// <summary>
  /// プッシュ通知タブ
  /// </summary>
  public void NotificationCategoryBtn()
  {
    if (objNotificationCategory.activeSelf) return;

    CategoryBtnReset();
    this.objNotificationCategory.SetActive(true);
  }

  /// <summary>
  /// 表示タブ
  /// </summary>
  public void EtcCategoryBtn()
  {
    if (objEtcCategory.activeSelf) return;

    CategoryBtnReset();
    this.objEtcCategory.SetActive(true);
  }

  /// <summary>
  /// カテゴリーボタンオブジェクトを折りたたむ
  /// </summary>
  private void CategoryBtnReset()
  {
    // Colliders go off first and come back on through CallbackWaitForFrame after 2 frames, which
    // blocks taps while the tab objects change.
    foreach (var c in colliders)
    {
      c.enabled = false;
    }
    // スクロールビューをリセットする　先頭へ
    this.scrollView.ResetPosition();

    // Leaving any tab, including the live tab, brings the BGM back to the current slider value and
    // ends the live preview music.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = this.sliderBgmVolume.value;
    AppMgrs.audio.StopMusic();

    this.objNormalCategory.SetActive(false);
    this.objLiveCategory.SetActive(false);
    this.objStoryCategory.SetActive(false);
    this.objNotificationCategory.SetActive(false);
    this.objEtcCategory.SetActive(false);

    CallbackWaitForFrame(() =>
    {
      foreach (var c in colliders)
      {
        c.enabled = true;
      }
    }, 2);
  }

  /// <summary>
  /// BGMボリューム調整
  /// </summary>
  public void ChangeBgmValue()
  {
    // Live preview only: the slider value is not stored until BgmSave runs.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = this.sliderBgmVolume.value;
  }

  /// <summary>
  /// SEボリューム調整
  /// </summary>
  public void ChangeSeValue()
  {
    // Compares against the stored value, which changes only in SeSave, so the test SE plays while
    // the slider differs from the saved volume and is skipped once they match.
    if (this.sliderSeVolume.value == Cache.kvsOption.seVolume)
    {
      // 変更なし
      return;
    }

    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).Volume = this.sliderSeVolume.value;
    // The test sound starts only when the SE source is idle, so repeated slider events do not
    // stack sounds.
    if (!AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).IsPlaying)
    {  // 再生中でなければSE再生
      AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
    }
  }

  /// <summary>
  /// スイッチ切り替え 共通
  /// </summary>
  /// <param name='switchComponenList'>
  /// おかれているボタンコンポーネント
  /// </param>
  /// <param name='index'>
  /// 押されたボタンindex
  /// </param>
  private void SwitchChange(SpriteSwitchingComponent[] switchComponenList, int index)
  {
    // Lights the button whose position equals index and turns every other one off; an index
    // outside the array, such as 3 with three buttons, leaves them all off.
    if (switchComponenList == null) return;

    for (int i = 0; i < switchComponenList.Length; i++)
    {
      var isBtnOn = i == index;
      switchComponenList[i].SetViewSpriteImage(isBtnOn);
    }
  }

  private void RotateSwitchChange()
  {
    // The enum value is used directly as the button index, for example setting value 1 lights
    // spswRotateSetting[1].
    var setting = ((int)Cache.kvsOption.rotateSetting);
    this.SwitchChange(this.spswRotateSetting, setting);
  }

  private void SpecSwitchChange(bool isLowSpeck, bool isLowestSpeck)
  {
    // The lowest flag wins over the low flag: (false,false) gives 0, (true,false) gives 1, and
    // (true,true) or (false,true) gives 2.
    int nowBtn = ((isLowestSpeck)
      ? 2
      : (isLowSpeck)
        ? 1
        : 0);

    for (int i = 0; i < spswSpecSwitchList.Length; i++)
    {
      var isBtnOn = i == nowBtn;
      spswSpecSwitchList[i].SetViewSpriteImage(isBtnOn);

      // The spec label is updated only for the lit button, and only when strSpeckName has an entry
      // at that index; otherwise it keeps its old text.
      if (isBtnOn && strSpeckName.Length > i)
      {
        UtilComponent.SetLabel(this.lblSpeckName, string.Format(MST_MESSAGE.OPTION.SPEC_FORMAT, strSpeckName[i]));
      }
    }
  }

  /// <summary>
  /// 画面回転　自動の切り替え
  /// </summary>
  public void PushRotateAuto()
  {
    // Automatic rotation changes the stored setting at once, while the landscape choices below
    // wrap the change in a transition.
    Cache.kvsOption.rotateSetting = APP_DEFINE.ROTATE_SETTING.AUTO_ROTATION;
    RotateSwitchChange();
  }

  /// <summary>
  /// 画面回転　リモコン側の切り替え
  /// </summary>
  public void PushRotateLeft()
  {
    // The setting changes inside the Open callback, then the transition closes.
    AppMgrs.page.Transitioner.Open(() =>
    {
      Cache.kvsOption.rotateSetting = APP_DEFINE.ROTATE_SETTING.LANDSCAPE_LEFT;
      RotateSwitchChange();
      AppMgrs.page.Transitioner.Close();
    });
  }

  /// <summary>
  /// 画面回転　リモコン側の切り替え　２
  /// </summary>
  public void PushRotateRight()
  {
    AppMgrs.page.Transitioner.Open(() =>
    {
      Cache.kvsOption.rotateSetting = APP_DEFINE.ROTATE_SETTING.LANDSCAPE_RIGHT;
      RotateSwitchChange();
      AppMgrs.page.Transitioner.Close();
    });
  }

  /// <summary>
  /// 楽曲ボリューム調整
  /// </summary>
  public void ChangeMusicValue()
  {
    // Live preview of the music volume; MusicSave stores it.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.MUSIC).Volume = this.sliderMusicVolume.value;
  }

  /// <summary>
  /// リリース時のタップ音
  /// </summary>
  public void OnReleaseTapSlider()
  {
    // The tap and skill sliders use the shared SE source set to their own slider value to preview
    // their sound, and play only when that source is idle.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).Volume = this.sliderTapVolume.value;
    if (!AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).IsPlaying)
    {  // 再生中でなければSE再生
      AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.OPTION_TAP_SE);
    }
  }

  /// <summary>
  /// リリース時のスキルSE
  /// </summary>
  public void OnReleaseSkillSlider()
  {
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).Volume = this.sliderSkillSeVolume.value;
    if (!AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.SE).IsPlaying)
    {  // 再生中でなければSE再生
      AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.OPTION_SKILL_SE);
    }
  }

  private void MovieSwitchChange(bool flg)
  {
    // The on and off sprites always show opposite states.
    this.spswMovieSwitchOn.SetViewSpriteImage(flg);
    this.spswMovieSwitchOff.SetViewSpriteImage(!flg);
  }

  public void MovieSwitchOn()
  {
    this.SwitchBool(AppKvsOption.KEY.MOVIE_FLG, true);
  }

  public void MovieSwitchOff()
  {
    // trueが返ってくるのはスイッチ変更時のみ
    if (this.SwitchBool(AppKvsOption.KEY.MOVIE_FLG, false))
    {
      // SwitchBool returns true only when the stored flag really changed, so the deletion prompt
      // appears once per actual switch-off, not on every tap.
      this.DeleteFile(APP_DEFINE.FILE.REGEX_MUSIC_MOVIE, MST_MESSAGE.OPTION.CONFIRM_LOCAL_MOVIE_FILE_DELETE);
    }
  }

  private void VoiceDownloadSwitchChange(bool flg)
  {
    this.spswVoiceDownloadSwitchOn.SetViewSpriteImage(flg);
    this.spswVoiceDownloadSwitchOff.SetViewSpriteImage(!flg);
  }

  /// <summary>
  /// タイミング調整 モーダル起動（ロビー）
  /// </summary>
  public void CallTimingModal()
  {
    // The page and panel ids are handed to the calibration dialog as its data.
    var modalCtrl = DialogManager.Show<CalibrationDialogController>();
    modalCtrl.SetData(new object[]{
            APP_DEFINE.PAGE_ID.OPTION,
            APP_DEFINE.PANEL_ID.OPTION_TOP
          });
  }

  private void ChangeMarkerLineColorSwitchChange(bool flg)
  {
    this.spswMarkerLineColorSwitchOn.SetViewSpriteImage(flg);
    this.spswMarkerLineColorSwitchOff.SetViewSpriteImage(!flg);
  }

  public void ChangeMarkerLineColorSwitchOn()
  {
    this.SwitchBool(AppKvsOption.KEY.CHANGE_INNNER_MARKER_COLOR, true);
  }

  public void ChangeMarkerLineColorSwitchOff()
  {
    this.SwitchBool(AppKvsOption.KEY.CHANGE_INNNER_MARKER_COLOR, false);
  }

  public void SpecSwitchNormal()
  {
    // Normal spec clears both flags; SpecSwitchMid sets only the low flag and SpecSwitchLow sets
    // both, giving indexes 0, 1 and 2 in SpecSwitchChange.
    Cache.kvsOption.isLowSpeckMode = false;
    Cache.kvsOption.isLowestSpeckMode = false;

    this.SpecSwitchChange(Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode);
  }

  public void SpecSwitchMid()
  {
    Cache.kvsOption.isLowSpeckMode = true;
    Cache.kvsOption.isLowestSpeckMode = false;

    this.SpecSwitchChange(Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode);
  }

  public void SpecSwitchLow()
  {
    Cache.kvsOption.isLowSpeckMode = true;
    Cache.kvsOption.isLowestSpeckMode = true;

    this.SpecSwitchChange(Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode);
  }

  /// <summary>
  /// キーボードによるユーザー名の変更
  /// </summary>
  public void InputPlayerName()
  {
    // モーダル表示
    var modalCtrl = DialogManager.Show<TextInputDialogController>();
    // The dialog opens with the current nickname, and the decide callback sends the entered text,
    // taken from args[0], to ApiSetName.
    modalCtrl.
        SetMessage(MST_MESSAGE.OPTION.OPTION_INPUT_PLAYER_NAME).
        SetData(new object[] { UIInput.KeyboardType.Default, Cache.user.param.nickname }).
        SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args) =>
        {
          // 押下イベント
          ApiSetName((string)args[0]);
        })
        ;
  }

  /// <summary>
  /// ユーザー名の変更
  /// </summary>
  private void ApiSetName(string name)
  {
    // 文字チェック
    if (String.IsNullOrEmpty(name))
    {
      // An empty or null name shows a message and makes no API call.
      this.MessageModal(MST_MESSAGE.FRIEND.FRIEND_NON_INVITE_ID_MESSAGE);
      return;
    }

    // APIアクセス
    IDictionary<object, object> accessData = new Dictionary<object, object>()
        {
          { "name", name }
        };

    // The success callback redraws the label from Cache.user.param.nickname, not from the
    // submitted string, so it shows whatever the cache holds after the call.
    var apiAccess = new ApiAccess("user/name/index", accessData, (serverAccess, resultData) =>
    {
      // 名前の表示
      UtilComponent.SetLabel(this.lbPlayerName, Cache.user.param.nickname);
    });

    AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
  }

  /// <summary>
  /// キーボードによるストーリー名の変更
  /// </summary>
  public void InputStoryName()
  {
    // モーダル表示
    var modalCtrl = DialogManager.Show<TextInputDialogController>();
    modalCtrl.
        SetMessage(MST_MESSAGE.OPTION.OPTION_INPUT_STORY_NAME).
        SetData(new object[] {
          UIInput.KeyboardType.Default, Cache.user.param.storyName
        }).
        SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args) =>
        {
          // 押下イベント
          this.ApiSetStoryName((string)args[0]);
        })
        ;
  }

  /// <summary>
  /// ストーリー名の変更
  /// </summary>
  private void ApiSetStoryName(string name)
  {
    // 文字チェック
    if (String.IsNullOrEmpty(name))
    {
      this.MessageModal(MST_MESSAGE.FRIEND.FRIEND_NON_INVITE_ID_MESSAGE);
      return;
    }

    // APIアクセス
    IDictionary<object, object> accessData = new Dictionary<object, object>()
        {
          { "story_name", name }
        };

    // Like ApiSetName, the label is refreshed from Cache.user.param.storyName after success.
    var apiAccess = new ApiAccess("user/name/set_story_name", accessData, (serverAccess, resultData) =>
    {
      // 名前の表示
      UtilComponent.SetLabel(lbStoryName, Cache.user.param.storyName);
    });

    AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
  }

  /// <summary>
  /// ホーム背景パネルへ遷移
  /// </summary>
  public void TransitionToHomeBackgroundPanel()
  {
    // The false argument is passed to AppMgrs.scene.Next along with the home background display
    // option.
    PanelDisplayOption display = new HomeBgPanelDisplayOption();
    AppMgrs.scene.Next(display, false);
  }

  /// <summary>
  /// ボイスボリューム調整
  /// </summary>
  public void ChangeVoiceValue()
  {
    //--------
    // ボリュームが変わってなければSEをならさない
    if (this.sliderVoiceVolume.value == Cache.kvsOption.voiceVolume)
    {
      // 変更なし
      return;
    }

    // Sets the voice volume first so the preview below plays at the new level; if a voice is
    // already playing, it keeps playing and no new one starts.
    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).Volume = this.sliderVoiceVolume.value;
    if (AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).IsPlaying)
    { // 再生中なら何もせず終了
      return;
    }

    //--------
    // GetRandomTitleVoice
    int minVoiceId = 1;
    // Random.Range with int arguments excludes the upper bound, so the fallback adds 1 through 7
    // to 100, giving ids 101 to 107.
    int maxVoiceId = 8;
    int voiceId = 100;
    // 通常タイトル出現ボイスIDリスト
    var voiceIds = Cache.mst.GetTitleVoiceIds(Cache.kvsUser.myUserOpenStep);

    // Without a title voice list for the user's open step, the fallback range above is used.
    if (voiceIds == null)
    {
      voiceId += UnityEngine.Random.Range(minVoiceId, maxVoiceId);
    }
    else
    {
      // Picks an index from 0 to Count - 1, since minVoiceId - 1 is 0.
      int voiceIndex = UnityEngine.Random.Range(minVoiceId - 1, voiceIds.Count);
      voiceId = voiceIds[voiceIndex];
    }

    //--------
    // SE鳴らして終了
    AppMgrs.criAtom.AddAcbFile(String.Format("LOGO_VOICE.acb"), AppCriAtom.BIND_TYPE.TEMP);
    // The voice bank is added before playback so the cue named by the formatted id can be found.
    AppMgrs.audio.PlayVoice(String.Format(APP_DEFINE.LOGO_VOICE.IDOLISH_VOICE_FORMAT, voiceId));
  }

  public void VoiceDownloadSwitchOn()
  {
    this.SwitchBool(AppKvsOption.KEY.ADVENTURE_VOICE_FLG, true);
  }

  public void VoiceDownloadSwitchOff()
  {
    // trueが返ってくるのはスイッチ変更時のみ
    if (this.SwitchBool(AppKvsOption.KEY.ADVENTURE_VOICE_FLG, false))
    {
      // As with the movie switch, cached voice files matching the regex are offered for deletion
      // only when the flag really turned off.
      this.DeleteFile(APP_DEFINE.FILE.REGEX_ACB_VOICE, MST_MESSAGE.OPTION.CONFIRM_LOCAL_VOICE_FILE_DELETE);
    }
  }

  /// <summary>
  /// ストーリー　テキスト再生
  /// </summary>
  public void PlayTextView()
  {
    typeTextSample.myText = MST_MESSAGE.OPTION.SAMPLE_TEXT;
  }

  /// <summary>
  /// ストーリー　テキスト終点監視
  /// </summary>
  public void TextViewEnd()
  {
    // Restarts the sample 0.2 seconds after this is called by assigning its text again.
    this.CallbackWaitForSeconds(this.PlayTextView, 0.2f);
  }

  /// <summary>
  /// テキスト速度切り替え
  /// </summary>
  /// <param name='speedIndex'>
  /// 変更先の値
  /// </param>
  private void TextSwitchChange(int speedIndex)
  {
    // スイッチをすべてオフ
    foreach (var switchComponent in this.spswTextSwitchList)
    {
      // All buttons go off first, and BtnTextActive then lights only the chosen one.
      switchComponent.SetViewSpriteImage(false);
    }

    // 対象スイッチのみオン
    this.BtnTextActive(speedIndex);

    // speedIndex must be below TEXT_SPEED.Length or this throws. BtnTextActive checks against the switch
    // list length instead, which can differ.
    var speed = APP_DEFINE.STORY.TEXT_SPEED[speedIndex];

    // The chosen speed is stored and applied to the sample typewriter at the same time.
    Cache.kvsOption.textSpeedVolume = speed;
    this.typeTextSample.charsPerSecond = speed;
  }

  private void BtnTextActive(int speedIndex)
  {
    // An index past the switch list lights nothing instead of throwing.
    if (this.spswTextSwitchList.Length > speedIndex)
    {
      this.spswTextSwitchList[speedIndex].SetViewSpriteImage(true);
    }
  }

  public void TextSwitchOne()
  {
    // Each public button handler passes its fixed index, 0 to 4, into TextSwitchChange.
    this.TextSwitchChange(0);
  }

  public void TextSwitchTwo()
  {
    this.TextSwitchChange(1);
  }

  public void TextSwitchThree()
  {
    this.TextSwitchChange(2);
  }

  public void TextSwitchFour()
  {
    this.TextSwitchChange(3);
  }

  public void TextSwitchFive()
  {
    this.TextSwitchChange(4);
  }

  public void NotificationLifeChange(bool flg)
  {
    this.spswNotificationLifeOn.SetViewSpriteImage(flg);
    this.spswNotificationLifeOff.SetViewSpriteImage(!flg);
  }

  public void NotificationLifeSwitchOn()
  {
    // The lit state of the on sprite is checked first, so a tap on an already active button
    // returns before SwitchBool reads the stored flag.
    if (this.spswNotificationLifeOn.isBtnOn)
    {
      return;
    }
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, true);
  }
  public void NotificationLifeSwitchOff()
  {
    if (this.spswNotificationLifeOff.isBtnOn)
    {
      return;
    }
    // Only switching a notification off updates the local notice data, passing false.
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, false);
    // ローカル通知設定
    AppMgrs.scene.UpdateLocalNoticeData(false);
  }


  public void NotificationYellChange(bool flg)
  {
    this.spswNotificationYellOn.SetViewSpriteImage(flg);
    this.spswNotificationYellOff.SetViewSpriteImage(!flg);
  }

  public void NotificationYellSwitchOn()
  {
    if (this.spswNotificationYellOn.isBtnOn)
    {
      return;
    }
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, true);
  }
  public void NotificationYellSwitchOff()
  {
    if (this.spswNotificationYellOff.isBtnOn)
    {
      return;
    }
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, false);
    // ローカル通知設定
    AppMgrs.scene.UpdateLocalNoticeData(false);
  }

  public void NotificationPuddingChange(bool flg)
  {
    this.spswNotificationPuddingOn.SetViewSpriteImage(flg);
    this.spswNotificationPuddingOff.SetViewSpriteImage(!flg);
  }

  public void NotificationPuddingSwitchOn()
  {
    if (this.spswNotificationPuddingOn.isBtnOn)
    {
      return;
    }
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, true);
  }
  public void NotificationPuddingSwitchOff()
  {
    if (this.spswNotificationPuddingOff.isBtnOn)
    {
      return;
    }
    this.SwitchBool(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, false);
    // ローカル通知設定
    AppMgrs.scene.UpdateLocalNoticeData(false);
  }

  /// <summary>
  /// レビューボタン
  /// </summary>
  public void OnReviewButton()
  {
    // isProcess guards against a second tap; the count raised here is lowered and the colliders
    // are re-enabled only in the success callback.
    if (this.isProcess) return;
    this.ProcessIncrement();
    foreach (var c in colliders)
    {
      c.enabled = false;
    }

    this.ApiReviewConfirm();
  }

  /// <summary>
  /// レビュー確認API
  /// </summary>
  private void ApiReviewConfirm()
  {
    IDictionary<object, object> accessData = new Dictionary<object, object>();

    ApiAccess api = new ApiAccess("user/option/index", accessData, this.ApiSuccessReviewConfirm);
    // The empty request is sent with the ClearWall loader type, and ApiSuccessReviewConfirm
    // handles the response.
    AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
  }

  /// <summary>
  /// レビュー確認API成功
  /// </summary>
  private void ApiSuccessReviewConfirm(Access access, AppData resultData)
  {
    // Undoes the guard and the collider lock from OnReviewButton before the dialog is shown.
    this.ProcessDecrement();
    foreach (var c in colliders)
    {
      c.enabled = true;
    }

    AppData actionData = resultData["action"];
    if (actionData.ContainsKey("is_review"))
    {
      // When the response has no is_review key, the previous isReview value is kept; 1 means true
      // and any other value means false.
      this.isReview = (int)actionData["is_review"] == 1 ? true : false;
    }

    ReviewDialogController modalCtrl = DialogManager.Show<ReviewDialogController>();
    modalCtrl.SetData(new object[]
        {
          this.isReview,
          true
        });
    // After the decide action, isReview is false until the next response sets it again.
    modalCtrl.SetDecideAction((_) =>
    {
      this.isReview = false;
    });
  }

  /// <summary>
  /// リセット　モーダル起動
  /// </summary>
  public void ResetModal()
  {
    // The reset runs only on the decide button; cancel closes the dialog without changes.
    DialogManager.Show<ButtonStandardDialogController>(false)
        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
        .SetMessage(MST_MESSAGE.OPTION.OPTION_RESET_TEXT)
        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>
        {
          // YESで実行
          this.ResetKvsData();
        })
        .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL)
        ;
  }

  // リセット
  public void ResetKvsData()
  {
    // Only the active tab is reset, and only for the normal, live, story and notification tabs;
    // with any other tab open, nothing is reset.
    if (objNormalCategory.activeSelf)
    {
      Cache.kvsOption.ResetNormal();
      SetNormalData();
    }
    else if (objLiveCategory.activeSelf)
    {
      Cache.kvsOption.ResetLive();
      SetLiveData();
    }
    else if (objStoryCategory.activeSelf)
    {
      Cache.kvsOption.ResetStory();
      SetStoryData();
    }
    else if (objNotificationCategory.activeSelf)
    {
      Cache.kvsOption.ResetNotification();
      SetNotificationData();
    }
  }

  /// <summary>
  /// ファイル削除確認モーダル
  /// </summary>
  /// <param name='regex'>
  /// ファイルの検索条件
  /// </param>
  private void DeleteFile(Regex regex, string modalText)
  {
    // Files are deleted only on YES; on NO the option flag stays off but the matching files
    // remain.
    DialogManager.Show<ButtonStandardDialogController>(false)
        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
        .SetMessage(modalText)
        .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (_) =>
        {
          // YESで実行
          FileManager.Instance.DeleteFilesByRegex(regex);
        })
        .SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL)
        ;
  }

  /// <summary>
  /// KVS書き込み式Switch
  /// </summary>
  /// <returns>
  /// スイッチが切り替わったらtrue
  /// 切り替わらなかったらfalseが返ってくる
  /// </returns>
  private bool SwitchBool(string key, bool val)
  {
    // Returns true only when the requested value differs from the stored one; an equal value
    // leaves both the cache and the sprites untouched.
    var changed = false;

    // トグル、変更VAL一致チェック
    if (val != Cache.kvsOption.GetBool(key))
    {
      // KVS書き込み
      Cache.kvsOption.SetBool(key, val, true);

      // The sprites are redrawn after the write, so the display follows the stored value.
      this.SwitchChange(key, val);
      changed = true;
    }

    return changed;
  }

  private void SwitchFromKvs(string key)
  {
    // Redraws one on/off pair from the stored flag without writing anything.
    this.SwitchChange(key, Cache.kvsOption.GetBool(key));
  }

  private void SwitchChange(string key, bool val)
  {
    // Both lookups throw KeyNotFoundException for a key that SetOptionData did not add, so new
    // boolean options need entries in both tables.
    this.spswSwitchOnList[key].SetViewSpriteImage(val);
    this.spswSwitchOffList[key].SetViewSpriteImage(!val);
  }

  #endregion


}
