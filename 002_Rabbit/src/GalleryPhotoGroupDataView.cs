/*
 * A foldable group header that stores a photo group master record and its id, and shows the
 * record's name.
 */
using UnityEngine;

/// <summary>　大セクションの折りたたみ部分 </summary>
public class GalleryPhotoGroupDataView : BaseDataView
{
    public UILabel lblGroupName;

    public MstPhotoGroupData mPhotoGroupData { get; private set; }
    public int groupId { get; private set; }

    public void Init(MstPhotoGroupData mPhotoGroupData, int groupId)
    {
        this.groupId = groupId;
        this.mPhotoGroupData = mPhotoGroupData;
        UtilComponent.SetLabel(this.lblGroupName, mPhotoGroupData.name);
    }
}
