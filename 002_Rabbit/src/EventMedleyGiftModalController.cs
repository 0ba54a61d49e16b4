/*
 * A gift modal for medley events with two ranking reward lists, collection and collect-highscore.
 * Prep loads the event's images and groups each type's ranking master data into rank bands.
 * CreateTabData and CreateList then pick one of the two band lists depending on isRankingList.
 */
using UnityEngine;
using System.Collections.Generic;
using static APP_DEFINE;

public class EventMedleyGiftModalController : EventGiftModalController
{
    List<List<MstEventRankingData>> eventHSRankingGroupList;

    protected override void ViewActionPrep()
    {
        targetEventId = (int)modalDispOpt.option["event_id"];
        imageBackground.LoadImageName(string.Format(FILE.EVENT.IMAGE_PATHS[FILE.EVENT.IMAGE_TYPE.MODAL_BACK], targetEventId));
        imageToggle.LoadImageName(string.Format(FILE.EVENT.IMAGE_PATHS[FILE.EVENT.IMAGE_TYPE.MODAL_BTN_HS_RANKING], targetEventId));

        CreateRankingShowList(EVENT.RANKING_TYPE.COLLECTION);
        CreateRankingShowList(EVENT.RANKING_TYPE.COLLECT_HIGHSCORE);
        ViewPreped();
    }

    /// <summary>
    /// Each pass gathers every entry whose fromRank equals the expected start rank, keeps the
    /// toRank of the last match, and moves the next start to that value plus one. Example: entries
    /// 1–1, 2–3 and 4–10 give the groups [1–1], [2–3] and [4–10]. Entries that share a fromRank
    /// land in the same group.
    /// </summary>
    void CreateRankingShowList(EVENT.RANKING_TYPE rankingType)
    {
        int rankIndex = 0;
        int beforToRank = 1;
        int toRank = 1;

        var rankingGrodList = new List<List<MstEventRankingData>>();
        var rankingDataDict = Cache.mst.mstEventRankingDataInType(targetEventId.ToString(), (int)rankingType);

        // The loop ends once every entry has been placed in some group.
        while (rankIndex < rankingDataDict.Count)
        {
            var rankingDataList = new List<MstEventRankingData>();

            foreach (var item in rankingDataDict)
            {
                var rankingData = item.Value;

                if (rankingData.fromRank == beforToRank)
                {
                    toRank = rankingData.toRank;
                    rankingDataList.Add(rankingData);
                    rankIndex++;
                }
            }

            if (0 < rankingDataList.Count)
            {
                rankingGrodList.Add(rankingDataList);
                beforToRank = toRank + 1;
            }
        }

        // Collection results go to the inherited eventRankingGroupList, and highscore results go
        // to this class's own list.
        if (rankingType == EVENT.RANKING_TYPE.COLLECTION)
            eventRankingGroupList = rankingGrodList;
        else
            eventHSRankingGroupList = rankingGrodList;
    }

    protected override void CreateTabData()
    {
        DestoryLabels();
        // Takes x and z from the tab marker and keeps the current y.
        loopContents.transform.localPosition = new Vector3(trTabPositonX.localPosition.x, loopContents.transform.localPosition.y, trTabPositonX.localPosition.z);

        if (isRankingList)
        {
            CreateRankingTabData(eventRankingGroupList);
        }
        else
        {
            CreateRankingTabData(eventHSRankingGroupList);
        }
    }

    protected override void CreateList()
    {
        // The list is hidden while it is rebuilt.
        scrollView.GetComponent<UIPanel>().alpha = 0;
        scrollView.verticalScrollBar.alpha = 0;

        var rankingTitle = MESSAGE_DEFINE.MODAL.EVENT_COLLECT_REWARD_RANKING_TITLE;
        var imageType = FILE.EVENT.IMAGE_TYPE.MODAL_BTN_RANKING;
        var rankingGroupList = eventRankingGroupList;

        // The ranking title, toggle image and list are the defaults; the highscore view replaces
        // all three.
        if (!isRankingList)
        {
            rankingTitle = MESSAGE_DEFINE.MODAL.EVENT_COLLECT_REWARD_HS_RANKING_TITLE;
            imageType = FILE.EVENT.IMAGE_TYPE.MODAL_BTN_HS_RANKING;
            rankingGroupList = eventHSRankingGroupList;
        }

        imageToggle.LoadImageName(string.Format(FILE.EVENT.IMAGE_PATHS[imageType], targetEventId));
        CreateRankingList(rankingGroupList);

        // Releases the process count only while a process is active.
        if (isProcess)
        {
            ProcessDecrement();
        }
    }
}
