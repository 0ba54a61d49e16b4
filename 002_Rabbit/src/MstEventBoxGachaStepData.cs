/*
 * Holds one step of an event box gacha. It keeps the whole row in appData and also copies its
 * columns into properties. Steps chain through nextStepId, and isLastStep treats a nextStepId of 0
 * as the end of the chain.
 */
using UnityEngine;

//================================================================================
/*!
    @brief BoxGachaのステップマスターデータ
*/
//================================================================================
public class MstEventBoxGachaStepData
{
    public MstEventBoxGachaStepData(AppData appData)
    {
        // appData keeps a reference to the row, but the properties below are copied from it once,
        // so they do not follow later changes to that AppData.
        this.appData = appData;
        id = (int)appData["id"];
        eventId = (int)appData["event_id"];
        eventBoxGachaId = (int)appData["event_box_gacha_id"];
        eventBoxGachaDataId = (int)appData["event_box_gacha_data_id"];
        name = (string)appData["name"];
        description = (string)appData["description"];
        playCount = (int)appData["play_count"];
        nextStepId = (int)appData["next_step_id"];
        // Any non-zero loop_flg gives true.
        isLoop = (int)appData["loop_flg"] != 0;
        itemType = (int)appData["item_type"];
        itemId = (int)appData["item_id"];
        itemQuantity = (int)appData["item_quantity"];
        stepNo = (int)appData["step_no"];
    }

    public AppData appData
    {
        get;
        private set;
    }

    //! ID.
    public int id
    {
        get;
        private set;
    }

    //! イベントID.
    public int eventId
    {
        get;
        private set;
    }

    //! イベントボックスガチャID.
    public int eventBoxGachaId
    {
        get;
        private set;
    }

    //! イベントボックスガチャ演出設定ID.
    public int eventBoxGachaDataId
    {
        get;
        private set;
    }

    //! ガチャ名.
    public string name
    {
        get;
        private set;
    }

    //! ガチャ説明文.
    public string description
    {
        get;
        private set;
    }

    //! 抽選回数.
    public int playCount
    {
        get;
        private set;
    }

    //! 次のステップID.
    public int nextStepId
    {
        get;
        private set;
    }

    //! ループフラグ。.
    public bool isLoop
    {
        get;
        private set;
    }

    //! アイテム種別.
    public int itemType
    {
        get;
        private set;
    }

    //! アイテムID.
    public int itemId
    {
        get;
        private set;
    }

    //! アイテム数.
    public int itemQuantity
    {
        get;
        private set;
    }

    //! ステップNo.
    public int stepNo
    {
        get;
        private set;
    }

    public bool isLastStep
    {
        get
        {
            // Only nextStepId is checked, so a step with isLoop true and nextStepId 0 still
            // reports itself as the last step; isLoop plays no part here.
            return nextStepId == 0;
        }
    }
}
