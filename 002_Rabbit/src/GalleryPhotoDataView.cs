/*
 * Shows one photo tile. The title is always set; for photos the user owns, the mask is removed,
 * the image is loaded, and the unique id and new flag are recorded. Init looks the master photo id
 * up in a map from photo id to pairs of unique id and new flag, and RemoveNewBadge clears the flag
 * and hides the badge.
 */
using System.Collections.Generic;
using UnityEngine;

public class GalleryPhotoDataView : BaseDataView
{
    public UILabel lblPhotoTitle;
    public GameImageView photoImageView;
    public GameObject objMask;
    public GameObject objNewBadge;

    public string photoUniqueId;
    public bool isNew = false;

    public ButtonComponent buttonComponent;

    public MstPhotoData mPhotoData;

    /// <summary>
    /// データの表示
    /// </summary>
    /// <param name="mstData">マスタデータ</param>
    /// <param name="userPhotoData">ユーザーが持つ写真のデータ</param>
    public void Init(MstPhotoData mstData,
                        IDictionary<int, Dictionary<string, bool>> userPhotoData)
    {
        this.mPhotoData = mstData;

        // The title is set for every photo; when the id is absent from the map, the mask, badge
        // and image are left as the prefab set them.
        UtilComponent.SetLabel(this.lblPhotoTitle, this.mPhotoData.photoName);

        // ユーザーが持っている写真の時
        if (userPhotoData.ContainsKey(this.mPhotoData.photoId) == true)
        {
            // If one photo id holds several pairs, the last pair enumerated sets photoUniqueId and
            // isNew.
            foreach (KeyValuePair<string, bool> value in userPhotoData[this.mPhotoData.photoId])
            {
                this.photoUniqueId = value.Key;
                this.isNew = value.Value;
            }

            UtilComponent.SetActive(this.objMask, false);
            UtilComponent.SetActive(this.objNewBadge, this.isNew);

            if(this.photoImageView != null)
            {
                this.photoImageView.LoadImageName(this.mPhotoData.photoImageNameS, false);
            }
        }
    }

    /// <summary>
    /// ニューバッチの除去
    /// </summary>
    public void RemoveNewBadge()
    {
        this.isNew = false;
        UtilComponent.SetActive(this.objNewBadge, false);
    }
}
