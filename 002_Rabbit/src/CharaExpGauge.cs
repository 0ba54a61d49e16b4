using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives a character's experience gauge and trust gauge. Each Init method first builds a list of
/// per-level ranges, from the character's growth formula for experience (MakeExpGauge) or as one
/// fixed level for trust (MakeTrustGauge). It then passes that list, with the start and end values,
/// the shared endExpRate callback and LevelUpEffect, to the matching ExpGauge. InitPrev also fills
/// the image and data view once, guarded by imageUdated, and then jumps both gauges to their end
/// values. Each Init overload that takes a callback overwrites endExpRate; the MstCharaData
/// overload reuses whatever is stored.
/// </summary>
public class CharaExpGauge : PrefabBehaviour {

  System.Action endExpRate;
  public GameImageView imageView;//キャラクター画像
  public CharaDataView charaDataView;
  public ExpGauge expGauge;
  public ExpGauge trustGauge;
  // 経験値テーブルから現在の経験値のレベルから最大値を抽出
  List<LevelExpValue> expValueList;
  /// <summary>
  /// Set once DrawImage has run, so later calls skip reloading the image, data view and brooches;
  /// cleared again in Awake.
  /// </summary>
  bool imageUdated = false;
  public OtoColorAttribute colorAttribute;
  [SerializeField]
  CharaExpLabelAnimation expAnimation;

  public override void Awake() {
    base.Awake( );
    imageUdated = false;
  }

  public void InitExpRate ( MstCharaData mstCharaData, int startvalue = 0 ) {
    MakeExpGauge( mstCharaData, startvalue, startvalue );
    // Start and end are equal, so there is nothing to animate, and SkipGauge shows the value at
    // once.
    expGauge.InitExpRate( expValueList, startvalue, startvalue, endExpRate, LevelUpEffect );
    expGauge.SkipGauge( );
  }

  // 進化直前専用
  public void InitPrev( UserCharaData userCharaData, int nowExp, int nowTrust, System.Action endExpRate = null ) {
    this.endExpRate = endExpRate;
    // 最後の絵柄に当たるキャラの絵柄
    DrawImage(userCharaData);

    // 最後のステータスを表示したあの状態を再現
    MakeExpGauge( userCharaData.mstChara, nowExp, nowExp );
    expGauge.InitExpRate( expValueList, nowExp, nowExp, endExpRate, LevelUpEffect );
    
    // Trust runs from 0 to nowTrust; the SkipGauge below then jumps both gauges to their ends.
    MakeTrustGauge( 0, nowTrust );

    SkipGauge( );
  }
  
  public void InitTrustRate( int start, int end, System.Action endExpRate = null ) {
    this.endExpRate = endExpRate;
    MakeTrustGauge( start, end );
  }

  public void InitExpRate ( UserCharaData userCharaData, int startvalue, int endvalue, System.Action endExpRate = null  ) {
    this.endExpRate = endExpRate;
    MakeExpGauge( userCharaData.mstChara, startvalue, endvalue );
    expGauge.InitExpRate( expValueList, startvalue, endvalue, endExpRate, LevelUpEffect );

    if (null != expAnimation)
    {
      // The label shows the gain, e.g. start 1200 and end 1500 display "+300".
      expAnimation.Initialize(endvalue - startvalue);
      expAnimation.StartAnimation();
    }
  }

  public void SkipGauge () {
    expGauge.SkipGauge();
    trustGauge.SkipGauge();
  }

  void MakeTrustGauge( int startValue, int endValue ) {
    List<LevelExpValue> standardExpValue = new List<LevelExpValue>();
    LevelExpValue standardValue;
    standardValue = new LevelExpValue();
    standardValue.level = 1;
    standardValue.nextExpValue = 100;
    standardValue.preExpValue = 0;
    // The single trust level spans 0 to 100 and is marked max only when the end value equals the
    // trust cap constant.
    standardValue.isMaxLevel = ( endValue == APP_DEFINE.CARD.CHARA_MAX_TRUST_VALUSE ? true : false );
    standardExpValue.Add( standardValue );
    trustGauge.InitExpRate( standardExpValue, startValue, endValue, endExpRate, null );
  }

  void DrawImage(UserCharaData userCharaData)
  {
    if(!imageUdated)
    {
      // イメージを読み込んで表示
      if(imageView != null) imageView.LoadCharaImage(userCharaData.charaId, userCharaData.isSecret);

      // CharaDataView設定
      if(charaDataView != null) {
        charaDataView.Init(userCharaData);
        List<UserBroochData> eqBrooches = Cache.user.GetCharaEquipBroochDataList(userCharaData.charaUniqueId);
        charaDataView.SetBroochIcon(eqBrooches);
      }

      imageUdated = true;

      if (null != colorAttribute)
      {
        colorAttribute.ChangeAttributeColor(userCharaData.mstChara.mainOtoAttribute);
      }
    }
  }

  void LevelUpEffect() {
    if ( charaDataView != null ) charaDataView.FlashChara();
  }

  void MakeExpGauge ( MstCharaData mstCharaData, int startValue, int endValue) {
    expValueList = new List<LevelExpValue>( );
    int maxLevel = mstCharaData.maxLv;

    // maxLv cubed is passed to GetNeedExp for every level, so it is computed once before the loop.
    double levelCalcNum = Mathf.Pow(mstCharaData.maxLv, 3);

    // After level 1, prev takes the previous iteration's next, so consecutive level ranges share
    // their boundary.
    int prev = int.MinValue;
    int next = 0;
    for ( int i = 1 ; i <= mstCharaData.maxLv ; ++i ) {
      if (i == 1){
        prev = (int)CalculatingFormula.GetNeedExp(mstCharaData, i, levelCalcNum);
      }else{
        prev = next;
      }

      next = (int)CalculatingFormula.GetNeedExp(mstCharaData, i + 1, levelCalcNum);

      // Keeps thresholds strictly increasing; if the formula gives prev 500 and next 500, next
      // becomes 501.
      if (prev >= next) next = prev + 1;

      // Keeps levels whose range overlaps start..end; with thresholds 0,100,250,450, start 120 and
      // end 300 keep levels 2 (100–250) and 3 (250–450), and level 4 (prev 450 > 300) triggers the
      // break.
      if ( next > startValue && endValue >= prev && maxLevel >= i && next > prev) {
        LevelExpValue expValue;
        expValue = new LevelExpValue();
        expValue.level = i;
        expValue.preExpValue = prev;
        expValue.nextExpValue = next;
        expValue.isMaxLevel = expValue.level >= maxLevel;
        expValueList.Add( expValue );
      } else if ( prev > endValue && expValueList.Count >= 2 ) {
        break;
      }
    }
  }

  protected void EndExpMove() {
    if ( endExpRate != null ) endExpRate( );
  }

}
