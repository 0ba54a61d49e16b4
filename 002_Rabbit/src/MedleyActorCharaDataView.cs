/*
 * Shows the character for a medley list entry. A new actor reloads the image and face animation,
 * while the same actor changes only the face type.
 */
using UnityEngine;

public class MedleyActorCharaDataView : AdvActorCharaDataView
{
	public void InitListChara(MstEventMedleyListData listData)
	{
		charaActorId = listData.actorId;
		charaFaceType = listData.faceType;
		SetCharaImage(charaActorId);
		InitFaceAnimation();
		DisplayAnimation(true, false);
	}

	public void ChangeCharaFace(MstEventMedleyListData listData)
	{
		if (listData.actorId != charaActorId)
		{// キャラ切り替え
			// The current character is taken down before InitListChara loads the new actor.
			DisplayAnimation(false, true);
			InitListChara(listData);
		}
		else
		{// 表情切り替え
			charaFaceType = listData.faceType;
			InitFaceAnimation();
			DisplayAnimation(true, false);
		}
	}
}
