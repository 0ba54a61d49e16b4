/*
 * Loads the assist item icon prefabs named in master data, attaches them to a stage config, then
 * hands the config to a callback. GetAssistItemData keeps the callback, config and list in fields
 * and starts one batch load from the "music/assist_item" bundle. GetAssistAssetBundle reads those
 * fields when the load returns, so one instance should serve one request at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MusicInterfaceGetAssistItem
{
    /// <summary>
    /// 通信え返すコールバック
    /// </summary>
    private System.Action<OtoStageConf> callback;
    /// <summary>
    /// 設定するデータ
    /// </summary>
    private OtoStageConf conf;
    /// <summary>
    /// 読み込むアイテムデータ
    /// </summary>
    private List<MstAssistItemData> assistDataList;
    public void GetAssistItemData(System.Action<OtoStageConf> callback, OtoStageConf conf, List<MstAssistItemData> assistDataList)
    {
        this.callback = callback;
        this.conf = conf;
        this.assistDataList = assistDataList;

        // With no items the callback runs at once, and conf.assistItemIcons is left untouched.
        if (this.assistDataList == null || this.assistDataList.Count == 0)
        {
            if (this.callback != null)
            {
                this.callback(this.conf);
            }

            return;
        }

        var bundleName = "music/assist_item";
        var prefabNames = new string[this.assistDataList.Count];
        for (var i = 0; i < this.assistDataList.Count; ++i)
        {
            prefabNames[i] = this.assistDataList[i].musicPrefabName;
        }

        AppMgrs.assettBndle.LoadPrefabs(bundleName, prefabNames, GetAssistAssetBundle);
    }

    private void GetAssistAssetBundle(Dictionary<string, GameObject> getItems)
    {
        conf.assistItemIcons = new Dictionary<int, OtoAssistItemIcon>();
        // 取得したアイテムとマスターデータから対応するアイテムを抜き出し
        foreach (var item in getItems)
        {
            // Each loaded prefab goes to the first entry with the same prefab name whose prefab
            // has an OtoAssistItemIcon. Add throws if two prefabs yield the same itemId.
            foreach (var mst in assistDataList)
            {
                if (mst.musicPrefabName == item.Key)
                {
                    var icon = item.Value.GetComponent<OtoAssistItemIcon>();
                    if (icon != null)
                    {
                        conf.assistItemIcons.Add(mst.itemId, icon);
                        break;
                    }
                }
            }
        }

        if (callback != null)
        {
            callback(conf);
        }
    }
}
