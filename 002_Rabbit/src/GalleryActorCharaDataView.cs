/*
 * Shows one character profile: LoadImage loads the body image for charaProfileId and SetName fills
 * the name label from the profile master, leaving it as is when the id has no entry. Both read
 * charaProfileId, so set it first.
 */
using UnityEngine;

public class GalleryActorCharaDataView : BaseDataView
{
	[SerializeField]
	private GameImageView imageViewBody;

	[SerializeField]
	private UILabel lblCharaName;

	public int charaProfileId;

	public void LoadImage()
	{
		this.imageViewBody.LoadProfileImage(charaProfileId);
	}

	public void SetName()
	{
		MstCharaProfileData mstProfile;
		if (Cache.mst.charaProfile.TryGetValue(charaProfileId, out mstProfile)) {
			UtilComponent.SetLabel(lblCharaName, mstProfile.name);
		}
	}
}
