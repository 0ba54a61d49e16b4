/*
 * Reads a loop event's top screen state into read-only properties: points, next exchange target,
 * round, next stage, life and its update time, and the round reward flag.
 */
using UnityEngine;

public class LoopEventTopApiData
{
	public LoopEventTopApiData( AppData _appData )
	{
		// Every key is indexed and cast directly with no presence check, so the response must
		// carry all nine.
		EventId				=(int)_appData[ "event_id" ];
		UserEventPoint		=(int)_appData[ "user_event_point" ];
		NextEventNeedPoint	=(int)_appData[ "next_event_need_pt" ];
		NextEventItemId		=(int)_appData[ "next_event_item_id" ];
		Round				=(int)_appData[ "round" ];
		NextStageNumber		=(int)_appData[ "next_stage_number" ];
		EventStamina		=(int)_appData[ "life" ];
        UpdateStaminaTime   = (System.DateTime)_appData["life_update_date"];
		// This flag is cast straight to bool instead of being compared with 1 as in the other
		// responses.
		IsRoundReward		=(bool)_appData[ "round_reward_flg" ];
	}

    //イベントID
    public int EventId { private set; get; }
    //イベントポイント
    public int UserEventPoint { private set; get; }
    //次のステージのイベントアイテム交換に必要なイベントポイント
    public int NextEventNeedPoint { private set; get; }
    //次のステージのイベントアイテム交換のイベントアイテムID
    public int NextEventItemId { private set; get; }
    //ラウンド数
    public int Round { private set; get; }
    //次のステージの数
    public int NextStageNumber { private set; get; }
    //ライフ
    public int EventStamina { private set; get; }
    //ライフ更新時間
    public System.DateTime UpdateStaminaTime { private set; get; }
    //ラウンド報酬取得フラグ
    public bool IsRoundReward { private set; get; }
}
