/*
 * Row for one character that lists its episodes as buttons. Clicking one raises a cover, and then
 * either hands the episode to the Init callback or, for items with idDisplay set, hides the cover
 * again after 0.6 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugEpisodeListDataView : BaseDataView
{
    public UIGrid gridListParent;
    public UILabel lblName;
    public GameObject objCover; 

    EpisodeItemDataView episodeItemData;

    MstCharaData mstCharaData;

    int charaId;
    int charaStyleId;



    System.Action<MstCharaEpisodeData> callback;

    public void Init(int charaId, MstCharaData mstCharaData, System.Action<MstCharaEpisodeData> callback = null)
    {
        this.charaId = charaId;
        this.mstCharaData = mstCharaData;

        this.callback = callback;

        UtilComponent.SetLabel(lblName, mstCharaData.name);

        CreateEpisodeItem();
    }

    void CreateEpisodeItem()
    {
        UtilComponent.DestroyChildren(gridListParent.gameObject);
        // Episodes are looked up by the style id of Cache.mst.chara[charaId], not by the passed
        // mstCharaData. The grid is repositioned once, after all items are added.
        foreach (KeyValuePair<int, MstCharaEpisodeData> pair in Cache.mst.charaEpisode[Cache.mst.chara[this.charaId].charaStyleId])
        {
            EpisodeItemDataView view = EpisodeItemDataView.Load<EpisodeItemDataView>(PREFAB_PATH.PARTS.CHARA.EPISODE_ITEM_DATA_VIEW, gridListParent.transform);
            view.Init(pair.Value);
            view.InitBtn(view.buttonComponent, ViewCharaEpisode);
            view.ViewWillApper ();
        }
        gridListParent.Reposition();
    }

    void ViewCharaEpisode(BaseDataView baseDataView)
    {
        this.episodeItemData = (EpisodeItemDataView) baseDataView;

        UtilComponent.SetActive (objCover, true);

        // Items with idDisplay set skip the callback. On the callback path nothing here lowers the
        // cover.
        if(this.episodeItemData.idDisplay) { CallbackWaitForSeconds(ViewCharaEpisodeProcessDecrement, 0.6f); return; }

        if (callback != null)
        {
            callback(this.episodeItemData.mCharaEpisode);
        }

        return;
    }

    public void ViewCharaEpisodeProcessDecrement()
    {
        UtilComponent.SetActive (objCover, false);
    }
}
