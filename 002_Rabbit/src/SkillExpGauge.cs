/*
 * Gauge for skill experience. It builds per-level ranges for one skill from the skill master table
 * and passes them to the base ExpGauge. Each level spans its own exp up to the next level's exp,
 * and a level with no successor ends at int.MaxValue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillExpGauge : ExpGauge {

  System.Action endExpRate;

  // 経験値テーブルから現在の経験値のレベルから最大値を抽出
  List<LevelExpValue> expValueList;
  
  public void InitExpRate ( int targetSkillId, int startvalue ) {
    MakeExpGauge( targetSkillId, startvalue, startvalue );
    // Start equals end, so SkipGauge shows the value at once; the callback passed is whatever an
    // earlier call stored.
    InitExpRate( expValueList, startvalue, startvalue, endExpRate );
    SkipGauge( );
  }
  
  public void InitExpRate ( int targetSkillId, int startvalue, int endvalue, System.Action endExpRate = null  ) {
    this.endExpRate = endExpRate;
    MakeExpGauge( targetSkillId, startvalue, endvalue );
    InitExpRate( expValueList, startvalue, endvalue, endExpRate );
  }

  void MakeExpGauge ( int targetSkillId, int startValue, int endValue ) {
    expValueList = new List<LevelExpValue>( );
    
    // スキル経験値検索
    int prev = int.MinValue;
    int next = 0;

    // maxLevel is the skill's entry count, compared against each entry's lv.
    int maxLevel = Cache.mst.skill[targetSkillId].Count;
    foreach (KeyValuePair<int, MstSkillData> data in Cache.mst.skill[targetSkillId])
    {
      if (data.Value.lv == 1){
        // Level 1 seeds prev from its own exp; later levels reuse the previous next, so ranges
        // share boundaries.
        prev = data.Value.exp;
      }else{
        prev = next;
      }

      //次のレベルのスキルが無いときはint.MaxValue
      if (Cache.mst.skill[targetSkillId].ContainsKey(data.Value.lv + 1)){
        next = Cache.mst.skill[targetSkillId][data.Value.lv + 1].exp;
      }else{
        next = int.MaxValue;
      }

      // Keeps levels overlapping start..end; with exps 0, 100 and 300, start 150 and end 200 keep
      // only level 2 (100–300). Unlike CharaExpGauge, next may equal startValue, so a start
      // exactly on a threshold also keeps the finished lower level.
      if ( next >= startValue && endValue >= prev && next > prev ) {
        LevelExpValue expValue;
        expValue = new LevelExpValue();
        expValue.level = data.Value.lv;
        expValue.preExpValue = prev;
        expValue.nextExpValue = next;
        expValue.isMaxLevel = expValue.level >= maxLevel;
        expValueList.Add( expValue );
      } else if ( prev > endValue && expValueList.Count >= 2 ) {
        break;
      }
    }
  }

}
