/*
 * Loads event sprites for a stage config from the event's music bundle and returns the config
 * through a callback. GetEventData fetches three coloured marker sprites, and GetEventItemData
 * fetches one sprite per drop item. Each stores the callback and config in shared fields that its
 * load handler reads, so one instance should serve one request at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicInterfaceGetEvent
{
    /// <summary>
    /// 通信え返すコールバック
    /// </summary>
    private System.Action<OtoStageConf> callback;
    /// <summary>
    /// 設定するデータ
    /// </summary>
    private OtoStageConf conf;

    public void GetEventData(System.Action<OtoStageConf> callback, OtoStageConf conf, int eventId)
    {
        this.callback = callback;
        this.conf = conf;

        // 取得するアイテムのアセットバンドル名
        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MUSIC, eventId);

        // 取得するアイテムの名前を配列に格納
        string[] assetNames = new string[] { "markersEventItem_Red", "markersEventItem_Blue", "markersEventItem_Green" };

        // アセットバンドルから一括ダウンロードを開始する
        AppMgrs.assettBndle.LoadPrefabs(bundleName, assetNames, GetColorSprite);
    }

    /// <summary>
    /// Each returned prefab must carry a SpriteRenderer, since its sprite is read without a check.
    /// </summary>
    private void GetColorSprite(Dictionary<string, GameObject> objectDict)
    {
        foreach (var chip in objectDict)
        {
            var spriteRenderer = chip.Value.GetComponent<SpriteRenderer>();
            var assetName = chip.Key;
            // Keys not listed are ignored, and a colour that was not returned leaves its sprite
            // field unchanged.
            switch (assetName)
            {
                case "markersEventItem_Red": conf.eventGetItemSpriteRed = spriteRenderer.sprite; break;
                case "markersEventItem_Blue": conf.eventGetItemSpriteBlue = spriteRenderer.sprite; break;
                case "markersEventItem_Green": conf.eventGetItemSpriteGreen = spriteRenderer.sprite; break;
            }
        }
        callback(conf);
    }

    public void GetEventItemData(System.Action<OtoStageConf> callback, OtoStageConf conf, int eventId, MstEventStageRatioData eventRatioData)
    {
        this.callback = callback;
        this.conf = conf;

        // 取得するアイテムのアセットバンドル名
        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MUSIC, eventId);

        // Without ratio data the callback runs at once, and eventGetItemSprites is left unchanged.
        if(eventRatioData == null)
        {
            AppDebug.Log("GetEventItemData. ratio is null");
            this.callback(this.conf);
            return;
        }

        // 取得するアイテムの名前を配列に格納
        var itemDatas = new List<int>();
        var assetNameList = new List<string>();
        foreach(var data in eventRatioData.dropItemDataList)
        {

            itemDatas.Add(data.dropItemId);
            // Asset names pad the id to four digits, so drop item 12 becomes
            // markersBingoEventItem_0012.
            assetNameList.Add(string.Format("markersBingoEventItem_{0:D4}", data.dropItemId));
        }

        // アセットバンドルから一括ダウンロードを開始する
        AppMgrs.assettBndle.LoadPrefabs(bundleName, assetNameList.ToArray(), GetEventItemSprite);
    }

    private void GetEventItemSprite(Dictionary<string, GameObject> objectDict)
    {
        List<Sprite> spriteList = new List<Sprite>();
        foreach (var chip in objectDict)
        {
            var spriteRenderer = chip.Value.GetComponent<SpriteRenderer>();
            spriteList.Add(spriteRenderer.sprite);
        }
        // The array follows the enumeration order of objectDict, not dropItemDataList, and it
        // replaces any earlier array.
        conf.eventGetItemSprites = spriteList.ToArray();
        callback(conf);
    }
}
