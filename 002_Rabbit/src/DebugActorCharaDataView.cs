/*
 * Debug view for one actor expression. Init stores the actor ID and face type in the inherited
 * fields, draws the body image, and prints the face number.
 */
using UnityEngine;

/// <summary>
/// デバッグ用: アクターの表情を1つ表示する.
/// リソースは呼び出し側で読み込み済みの前提で、体の絵と表情番号を出す.
/// </summary>
public class DebugActorCharaDataView : AdvActorCharaDataView
{
	/// <summary> 表情番号 </summary>
	public UILabel lblFaceType;

	/// <summary>
	/// The face type is only stored and printed here; the image call receives just the actor ID.
	/// </summary>
	public void Init(int charaActorId, int faceType)
	{
		this.charaActorId = charaActorId;
		this.charaFaceType = faceType;
		SetCharaImage(charaActorId);
		UtilComponent.SetLabel(lblFaceType, faceType.ToString());
	}
}
