/*
 * Wraps a rank-up result and turns its modals entry into a list of RankUpMessageData, one per
 * modal; that list decides whether a rank-up modal opens. The before and after ranks are read from
 * the record on each access rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RankUpBonusApiData
{
    public AppData appData;
    public List<RankUpMessageData> modalMessageList;
    public RankUpBonusApiData(AppData appData)
    {
        this.appData = appData;
        modalMessageList = new List<RankUpMessageData>();
        if (this.appData.ContainsKey("modals"))
        {
            AppData modals = this.appData["modals"];
            AppDataDump.DumpData(modals);
            AppDebug.Log("=============type=" + modals.GetType());
            // modals may come as a map or an array; for a map only the values are used and its
            // keys are dropped, and any other shape leaves the list empty.
            if (modals.IsMap)
            {
                foreach (KeyValuePair<object, object> message in modals)
                {
                    RankUpMessageData rankUpMessageData = new RankUpMessageData((AppData)message.Value);
                    modalMessageList.Add(rankUpMessageData);
                }
            }
            else if (modals.IsArray)
            {
                foreach (AppData message in modals)
                {
                    RankUpMessageData rankUpMessageData = new RankUpMessageData(message);
                    modalMessageList.Add(rankUpMessageData);
                }
            }
        }
        AppDebug.Log("=============messageList.Count=" + modalMessageList.Count);
    }

    public int beforeRank
    {
        get
        {
            return (int)appData["before_rank"];
        }
    }

    public int afterRank
    {
        get
        {
            return (int)appData["after_rank"];
        }
    }

    public bool isOpenRankUpModal
    {
        get
        {
            // True once at least one modal was parsed.
            return (modalMessageList.Count > 0) ? true : false;
        }
    }

}
