/*
 * Loads a story animation prefab for a bingo card and hands it the completion callback.
 * InitAnimation resolves the card and its map from master data, builds the bundle name from the
 * card's event and the prefab name from the map's sceneId, then starts instantiation under
 * trPrefabRoot. GetLoadPrefab runs when the instance is ready and starts the viewer's animation.
 */
using System;

using UnityEngine;


/// <summary>
/// ビンゴストーリーイベントTOP画面のビンゴカードアニメーション用のクラス
/// </summary>
public class BingoStoryEventTopAllClearAnimController : BingoEventTopAllClearAnimController
{
    [Header("BingoStory")]
    public Transform trPrefabRoot;

    /// <summary>
    /// Kept from InitAnimation because GetLoadPrefab runs later as a load callback and needs the
    /// same event and card to look up the map again.
    /// </summary>
    int eventId;

    MstEventBingoCardData mBingoCardData;

    public override void InitAnimation(MstEventBingoListData listData, Action endAction)
    {

        eventId = listData.eventId;
        this.endAction = endAction;

        mBingoCardData = Cache.mst.eventBingoCard[listData.eventId][listData.bingoCardId];

        string assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, mBingoCardData.eventId);
        MstEventBingoStoryMapData bingoMapData = Cache.mst.GetBingoStoryMapData(listData.eventId, mBingoCardData.mapId);
        string assetPrefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_STORY_ANIM_CHIP, bingoMapData.sceneId);

        InstantiateAssetBundle(assetBundleName, assetPrefabName
            , trPrefabRoot
            , GetLoadPrefab
            , false
            , APP_DEFINE.ACCESS.LOADER_TYPE.WALL
        );

    }

    void GetLoadPrefab(GameObject instance)
    {
        EventStoryAnimViewer eventStoryAnimViewer = instance.GetComponent<EventStoryAnimViewer>();
        MstEventBingoStoryMapData bingoMapData = Cache.mst.GetBingoStoryMapData(eventId, mBingoCardData.mapId);
        eventStoryAnimViewer.InitAnim(eventId, bingoMapData.sceneId,endAction);
    }
}
