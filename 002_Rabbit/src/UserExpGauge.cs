/*
 * Gauge for the user rank, built on ExpGauge. ReserveExpRate builds the rank ranges from the
 * userRank master table: in skip mode one entry for the rank reached at endValue, otherwise every
 * rank overlapping start..end. The InitExpRate overloads and StartExpRate then feed that list to
 * the base gauge. StartExpRate reuses a list reserved earlier and builds one only when none
 * exists. EndExpMove runs the base behaviour first and then the stored callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class UserExpGauge : ExpGauge {

  System.Action endExpRate;

  // 経験値テーブルから現在の経験値のレベルから最大値を抽出
  List<LevelExpValue> expList;

  public void InitExpRate ( int endValue ) {
    // Skip mode with equal start and end, followed by a jump straight to that value.
    InitExpRate( endValue, endValue, null, true );
    SkipGauge( );
  }

  public void InitExpRate ( int startValue, int endValue, System.Action endExpRate = null, bool isSkip = false ) {
    this.endExpRate = endExpRate;
    ReserveExpRate( startValue, endValue, isSkip );
    InitExpRate( expList, startValue, endValue );
  }

  /// <summary>
  /// ステータス更新画面から抜けた時に演出するゲージをセットしておく
  /// </summary>
  public void ReserveExpRate ( int startValue, int endValue, bool isSkip ) {
    expList = new List<LevelExpValue>( );
    if ( isSkip ) {// スキップして successStatusがない時
      // Highest rank whose exp is at most endValue; with rank exps 0, 100 and 300, end 250 picks
      // the 100 rank. First throws if no rank qualifies.
      MstUserRankData skipRankData = Cache.mst.userRank.Where(e => endValue >= e.Value.exp).OrderByDescending(e => e.Value.rank).First().Value;
      LevelExpValue skipValue;
      skipValue = new LevelExpValue();
      skipValue.level = skipRankData.rank;
      if ( Cache.mst.userRank.ContainsKey( skipRankData.rank + 1 ) ) {
        skipValue.preExpValue = skipRankData.exp;
        skipValue.nextExpValue = Cache.mst.userRank[skipRankData.rank + 1].exp;
        skipValue.isMaxLevel = false;
      } else {
        // The top rank has no next threshold, so both bounds are 0 and it is flagged as max.
        skipValue.preExpValue = 0;
        skipValue.nextExpValue = 0;
        skipValue.isMaxLevel = true;
      }
      expList.Add( skipValue );
    } else {// successStatusが正しく含まれていたとき
      foreach ( var element in Cache.mst.userRank ) {
        MstUserRankData rankData = element.Value;
        // A rank with no rank + 1 entry is treated as the top rank.
        bool isMax = !Cache.mst.userRank.ContainsKey( rankData.rank + 1 );
        if ( isMax ) {
          // The top rank is added only once endValue reaches its exp.
          if ( endValue >= rankData.exp ) {
            LevelExpValue expValue;
            expValue = new LevelExpValue();
            expValue.level = rankData.rank;
            expValue.preExpValue = 0;
            expValue.nextExpValue = 0;
            expValue.isMaxLevel = true;
            expList.Add( expValue );
          }
        } else {
          /* ここから */
          int startExp = rankData.exp;
          int endExp = Cache.mst.userRank[rankData.rank + 1].exp;

          // Inclusive overlap test; with exps 0, 100 and 300, start 120 and end 200 keep only the
          // 100–300 rank, since the first rank ends at 100 < 120.
          if( endExp >= startValue && startExp <= endValue ) {
            LevelExpValue expValue;
            expValue = new LevelExpValue();
            expValue.level = rankData.rank;
            expValue.preExpValue = startExp;
            expValue.nextExpValue = endExp;
            expValue.isMaxLevel = isMax;
            expList.Add( expValue );
          } else if ( startExp > endValue ) {
            // Stops at the first rank that starts beyond endValue.
            break;
          }
          /* ここまで */
        }
      }
    }
  }

  /// <summary>
  /// ステータス画面に戻った時、あらかじめ取得した経験値より演出する
  /// </summary>
  public void StartExpRate( int startValue, int endValue, System.Action endExpRate ) {
    if(expList == null)
    {
      // Builds the list only when nothing was reserved, in non-skip mode.
      ReserveExpRate(startValue, endValue, false);
    }
    this.endExpRate = endExpRate;
    InitExpRate( expList, startValue, endValue );
  }

  /// <summary>
  /// The base end handling runs before the stored callback.
  /// </summary>
  protected override void EndExpMove() {
    base.EndExpMove( );
    if ( endExpRate != null ) endExpRate( );
  }

}
