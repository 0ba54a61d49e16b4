/*
 * Shows the image for one gacha group, loaded by passing the group id to the image view.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Gacha.Top
{
	//=========================================================
	/**
	 * ガチャグループデータビュー
	 */
	//=========================================================
	public class GachaGroupDataView : PrefabBehaviour
	{
		[SerializeField] GameImageView group;

		/**
		 * 指定したガチャグループIDに紐づくガチャグループ画像を読み込む
		 * @param int ガチャグループID
		 */
		public void LoadGroupImage(int gachaGroupId)
		{
			group.LoadImage(gachaGroupId);
		}
	}
}
