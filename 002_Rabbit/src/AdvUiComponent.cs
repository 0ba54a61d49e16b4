/*
 * Holds the adventure screen's layers and applies one scene at a time: actor portraits keyed by
 * position, a single reused message balloon, and a background that switches between two textures
 * and anchors by image path. The actor and message setters raise isActorSetting and
 * isMessageSetting while they work, and isUiSetting reports either. UpdateInfomanager must supply
 * the info manager and menu before any setter runs. A reservation re-enables the message panel on
 * the second SetMessage call after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アドベンチャー画面ビュー
/// </summary>
public class AdvUiComponent : ContentsBehaviour
{
  /// <summary>メッセージ表示親</summary>
  public Transform trMessageParent;

  /// <summary>SD吹き出しパネル</summary>
  public UIPanel sdBaloonPanel;

  /// <summary>キャラ表示親</summary>
  public Transform trActorCharaParent;

  /// <summary>背景ビュー</summary>
  public GameImageView bgImageView;

  /// <summary>一時背景テクスチャ</summary>
  public UITexture texTmpBg;

  /// <summary>背景画像</summary>
  [SerializeField]
  UITexture bgTexture = null;

  /// <summary>背景(キャラセッティングのアンカー対応)</summary>
  [SerializeField]
  UITexture bgTextureAnchor = null;

  /// <summary>メッセージ予約状態</summary>
  ReserveMessageState reserveMessageState = ReserveMessageState.None;

  //  メッセージ予約状態
  private enum ReserveMessageState
  {
    None,
    Execute,
    Reserve,
  }

  /// <summary>情報管理</summary>
  AdvInfoManeger advInfoMgr;

  /// <summary>メニュー管理</summary>
  AdvMenuButtonComponent advMenuBtn;


  #region プロパティ

  /// <summary>UIセッティング更新</summary>
  public bool isUiSetting
  {
    get
    {
      //キャラクター画像のドロー中
      if (isActorSetting)
        return true;

      //メッセージ画像のドロー中
      if (isMessageSetting)
        return true;

      return false;
    }
  }

  /// <summary>キャラクター画像表示中</summary>
  public bool isActorSetting
  {
    get;
    set;
  }

  /// <summary>メッセージ表示中</summary>
  public bool isMessageSetting
  {
    get;
    set;
  }

  #endregion

  /// <summary>
  /// 情報管理更新
  /// </summary>
  public void UpdateInfomanager(AdvInfoManeger advInfoMgr, AdvMenuButtonComponent advMenuBtn)
  {
    this.advInfoMgr = advInfoMgr;
    this.advMenuBtn = advMenuBtn;
  }

  #region set 関数

  /// <summary>
  /// キャラクター画像の設定
  /// </summary>
  public void SetActorChara(MstSceneData mScene)
  {
    // Each early return below clears the flag; otherwise it stays true until the actor view's end
    // callback runs.
    isActorSetting = true;

    // キャラ移動はスキップ
    if (IsCharaCmd())
    {
      isActorSetting = false;
      return;
    }

    // Position 0 places no portrait and only refreshes the mouth and scale of the actors already
    // shown.
    if (mScene.positionType == 0)
    {
      ActorFaceAinmCheck(mScene);
      isActorSetting = false;
      return;
    }

    // Actor id 0, main heroes and mobs get no portrait.
    if (IsMobActor(mScene))
    {
      isActorSetting = false;
      return;
    }

    // An existing view at this position is updated in place and removed from the dictionary, so
    // the Add at the end does not throw on a duplicate key.
    var actorData = advInfoMgr.GetActorChara(mScene.positionType);
    if (actorData != null)
    {
      actorData.UpdateActorChara(mScene, () =>
      {
        isActorSetting = false;
        ActorFaceAinmCheck(mScene);
      });

      //辞書は削除しておく
      advInfoMgr.actorCharaDic.Remove(mScene.positionType);
    }
    else
    {
      //キャラデータ更新
      actorData = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, trActorCharaParent, string.Format("{0}", mScene.charaActorId));
      actorData.Init(mScene, () =>
      {
        isActorSetting = false;
        ActorFaceAinmCheck(mScene);
      });

      actorData.ViewWillApper();
    }

    advInfoMgr.actorCharaDic.Add(mScene.positionType, actorData);
  }

  /// <summary>
  /// キャラ移動コマンドかどうか
  /// </summary>
  private bool IsCharaCmd()
  {
    // Checks the info manager's current scene, not the scene passed to SetActorChara; only move
    // counts.
    string cmdName = advInfoMgr.currentMstScene.commandName;

    switch (cmdName)
    {
    case "move":
      return true;
    }
    return false;
  }

  /// <summary>
  /// モブキャャラかどうか
  /// </summary>
  private bool IsMobActor(MstSceneData mScene)
  {
    if (mScene.charaActorId == 0)//0はモブ
      return true;

    MstCharaActorData mActor = Cache.mst.charaActor[mScene.charaActorId];
    switch (mActor.charaType)
    {
    case ADVENTURE_DEFINE.CHARA_TYPE.MAIN_HERO:
    case ADVENTURE_DEFINE.CHARA_TYPE.MOB_CHARA:
      return true;
    }

    return false;
  }

  /// <summary>
  /// 口パクアニメーション再生確認
  /// </summary>
  public void ActorFaceAinmCheck(MstSceneData mScene, bool isForce = false)
  {
    // 多重表示時は常に表示する
    if (!isForce && mScene.commandName == "multple_display")
    {
      return;
    }

    // Rebuilt on each call with only the view at the scene's position, so it holds at most one
    // entry.
    advInfoMgr.latestActorCharaList.Clear();

    foreach (var data in advInfoMgr.actorCharaDic)
    {
      if (data.Value == null)
        continue;

      // 現在切り替わったキャラクター以外は口パク停止
      if (data.Key != mScene.positionType)
      {
        // Actors at other positions pause their mouth and play their scale tween backward.
        data.Value.mouthAnimation.Pause();
        data.Value.ScaleAnimation(false);
      }
      else
      {
        // The speaker's mouth runs only if the voice source is playing at the moment of this
        // check.
        advInfoMgr.latestActorCharaList.Add(data.Value);
        // ボイス再生中は口パク開始
        if (AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).IsPlaying)
        {
          data.Value.mouthAnimation.Play();
        }
        else
        {
          data.Value.mouthAnimation.Pause();
        }

        data.Value.ScaleAnimation(true);
      }
    }
  }

  /// <summary>
  /// メッセージを設定
  /// </summary>
  public void SetMessage(MstSceneData mScene)
  {
    // Reserve counts down one step per call: the first SetMessage after ReserveMessageEnabled
    // moves it to Execute, the second enables the panel and drops it to None; this relies on the
    // enum order.
    if (reserveMessageState == ReserveMessageState.Execute)
    {
      //有効可
      SetMessageEnabled(true);
    }

    if (reserveMessageState != ReserveMessageState.None)
    {
      reserveMessageState--;
    }

    //メッセージ処理無しですでに対象コンポーネントが存在する場合は空白を入れて終了
    if (string.IsNullOrEmpty(mScene.message) && advInfoMgr.isMessage)
    {
      // With an empty message and advInfoMgr.isMessage set, the old text stays and only the cue is
      // cleared, so OnVoicePlayBack cannot replay an earlier voice.
      advInfoMgr.latestMessage.cureName = string.Empty;
      return;
    }

    isMessageSetting = true;

    // The balloon prefab is created once and reused for later messages.
    if (advInfoMgr.latestMessage == null)
    {
      advInfoMgr.latestMessage = PrefabBehaviour.Load<AdvMessageDataView>(PREFAB_PATH.PARTS.ADV.MESSAGE_BOX, trMessageParent);
    }

    advInfoMgr.latestMessage.Init(mScene);
    advInfoMgr.latestMessage.InitTextSpeed(Cache.kvsOption.textSpeedVolume);

    // An empty message on a new balloon is initialized but not shown.
    if (!string.IsNullOrEmpty(mScene.message))
    {
      advInfoMgr.latestMessage.ViewWillApper();
    }

    // In full-screen mode, lines without voice use the active depths; voiced lines put both panels
    // on the inactive message depth.
    if (advMenuBtn.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL])
    {
      //フルスクリーン設定中はメッセージを黒塗りに
      if (!advInfoMgr.latestMessage.isVoice)
      {
        trMessageParent.gameObject.GetComponent<UIPanel>().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_ACITVE;

        if (sdBaloonPanel != null)
        {
          sdBaloonPanel.depth = ADVENTURE_DEFINE.SD_MESSAGE_DEPHT_ACITVE;
        }
      }
      else
      {
        //デプスが一緒だと振動処理のばらつきが出る為、調整
        trMessageParent.gameObject.GetComponent<UIPanel>().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_INACTIVE;

        if (sdBaloonPanel != null)
        {
          sdBaloonPanel.depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_INACTIVE;
        }
      }
    }

    isMessageSetting = false;
  }

  /// <summary>
  /// 背景の変更
  /// </summary>
  public void SetBackground(MstSceneData mScene)
  {
    if (string.IsNullOrEmpty(mScene.imageName))
      return;

    SetBackground(mScene.imageName);
  }

  /// <summary>
  /// 背景の変更
  /// </summary>
  public void SetBackground(string imageName)
  {
    if (string.IsNullOrEmpty(imageName))
      return;

    // The old widget is set to alpha 0 before the switch, so the one no longer used stays hidden
    // and only the chosen one is made visible.
    bgImageView.texture.alpha = 0f;

    // 特定の背景はアンカーを調整
    if (imageName.Contains("story_photo/") || imageName.Contains("ending/"))
    {
      bgImageView.texture = bgTexture;
    }
    else
    {
      bgImageView.texture = bgTextureAnchor;
    }

    bgImageView.texture.alpha = 1f;

    bgImageView.LoadImageName(imageName);

    bgImageView.texture.MakePixelPerfect();

    // Story backgrounds always lose their vertical anchors.
    if (imageName.Contains("story_background"))
    {
      UITexture tex = bgImageView.texture;
      tex.bottomAnchor = new UIRect.AnchorPoint();
      tex.topAnchor = new UIRect.AnchorPoint();

      // 背景が画面サイズより大きい場合は伸縮
      if (tex.mainTexture.width > 1140)
      {
        // Wide images lose their horizontal anchors too and take their pixel size.
        tex.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        tex.leftAnchor = new UIRect.AnchorPoint();
        tex.rightAnchor = new UIRect.AnchorPoint();

        tex.MakePixelPerfect();
      }
      else
      {
        // Narrower images keep width-based aspect and extend 90 px past each side of the view:
        // relative 0 with -90 on the left, relative 1 with +90 on the right.
        tex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        tex.leftAnchor.target = bgImageView.transform;
        tex.leftAnchor.relative = 0;
        tex.leftAnchor.absolute = -90;
        tex.rightAnchor.target = bgImageView.transform;
        tex.rightAnchor.relative = 1;
        tex.rightAnchor.absolute = 90;
      }

      // The new anchor settings apply only after this call.
      tex.ResetAndUpdateAnchors();
    }
  }


  /// <summary>
  /// UIパネルの有効無効準備
  /// </summary>
  /// <param name="enabled"></param>
  public void SetMessageEnabled(bool enabled)
  {
    // Disables only the UIPanel component; the message parent object stays active.
    trMessageParent.GetComponent<UIPanel>().enabled = enabled;
  }

  /// <summary>
  /// UIパネルの有効無効準備
  /// </summary>
  public void ReserveMessageEnabled()
  {
    // Takes effect through SetMessage.
    reserveMessageState = ReserveMessageState.Reserve;
  }


  /// <summary>
  /// テクスチャ背景処理設定
  /// </summary>
  public void SetTempBackgroundTexture()
  {
    // Copies the size and texture reference of the current background widget into texTmpBg.
    texTmpBg.width = bgImageView.texture.width;
    texTmpBg.height = bgImageView.texture.height;
    texTmpBg.mainTexture = bgImageView.texture.mainTexture;
  }

  #endregion
}
