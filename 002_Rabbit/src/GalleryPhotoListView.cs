/*
 * Fills one page of a photo grid with up to eight tiles taken from a supplied photo list. Init
 * stores the group, the page number and the selection callback, then CreatePhotoItem takes that
 * page's slice, drops photos whose story is in another part or opens in the future, and creates a
 * tile for each one left. Tapping a tile that shows the new badge first marks it read on the
 * server; other tiles forward the selection at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GalleryPhotoListView : BaseDataView
{
    public int index;
    public UIGrid gridPhoto;

    public int groupId { get; private set; }
    private int viewPageNo;

    private const int MAX_PAGE_ITEM_COUNT = 8;

    /// <summary> カスタムセレクトメソッド </summary>
    private Action<MstPhotoData, string> selectEnd;

    public void Init(int groupId, int viewPageNo,
                        IDictionary<int, Dictionary<string, bool>> userPhotoData, Action<MstPhotoData, string> callback, List<MstPhotoData> viewPhotoData)
    {
        // index is zero-based, while viewPageNo counts from 1.
        this.index = viewPageNo - 1;
        this.groupId = groupId;
        this.viewPageNo = viewPageNo;
        this.selectEnd = callback;

        // 指定したグループのデータを表示する
        this.CreatePhotoItem(userPhotoData, viewPhotoData);

        return;
    }

    private void CreatePhotoItem(IDictionary<int, Dictionary<string, bool>> userPhotoData, List<MstPhotoData> viewPhotoData)
    {
        Transform gridTransform = this.gridPhoto.transform;
        for (int i = 0; i < MAX_PAGE_ITEM_COUNT; i++)
        {
            // Page 2 reads list positions 8 to 15, and the loop stops early at the end of the
            // list.
            int index = ((this.viewPageNo - 1) * MAX_PAGE_ITEM_COUNT) + i;

            if (index >= viewPhotoData.Count)
            {
                break;
            }

            // Only photos whose story id is in the scenario cache are filtered; a photo without a
            // story is shown regardless of group or open date.
            MstPhotoData mstPhotoData = viewPhotoData[index];

            //OpenDateでの判定にはメインデータが必要
            if (Cache.mst.scenarioStory.ContainsKey(mstPhotoData.storyId) == true)
            {
                MstScenarioStoryData story = Cache.mst.scenarioStory[mstPhotoData.storyId];

                // データが存在しない項目は飛ばして
                if (story.partData.partId != this.groupId ||
                                AppDateTime.IsFuture(story.openDate) == true)
                {
                    continue;
                }
            }

            var galleryPhotoData = PrefabBehaviour.Load<GalleryPhotoDataView>(PREFAB_PATH.PARTS.GALLERY.PHOTO_DATA_VIEW,
                                                                                gridTransform, mstPhotoData.photoId.ToString());

            galleryPhotoData.Init(mstPhotoData, userPhotoData);

            galleryPhotoData.InitBtn(galleryPhotoData.buttonComponent, (_baseDataView) =>
            {
                var photoData = _baseDataView as GalleryPhotoDataView;

                if (photoData.isNew == true)
                {
                    // The badge is cleared and selectEnd is called only inside the API callback,
                    // after the server has responded.
                    this.ApiSetPhotoNewFlg(photoData.mPhotoData, photoData.photoUniqueId, () => { photoData.RemoveNewBadge(); });
                }
                else
                {
                    this.selectEnd(photoData.mPhotoData, photoData.photoUniqueId);
                }
            });
            galleryPhotoData.ViewWillApper();
        }
    }

    private void ApiSetPhotoNewFlg (MstPhotoData photoData, string photoUniqueId, Action action)
    {
        // APIセット
        IDictionary<object, object> param = new Dictionary<object, object>();
        // Sends the unique id to the read endpoint behind a wall loader; on response the badge
        // action runs first, then the selection callback.
        param.Add("photo_unique_id", photoUniqueId);

        var api = new ApiAccess("user/gallery/read/photo", param, (ServerAccess ServerAccess, AppData AppData) =>
        {
            action();   // 通信後のデータセットが受け取れない（仕様変更）
            this.selectEnd(photoData, photoUniqueId);
        });

        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
    }
}
