/*
 * Sets up one gacha-group banner in the selector. It loads the banner image and an optional icon
 * from the master row, hands this instance back to the owner on tap, and shows or hides the
 * selection frame.
 */
using System;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	//=========================================================
	/**
	 * グループバナーデータビュー
	 */
	//=========================================================
	public class GachaGroupBannerDataView : PrefabBehaviour
	{
		[SerializeField] GameImageView       groupBanner;
		[SerializeField] GameObject          frame;
		[SerializeField] GameImageView       icon;
		[SerializeField] ButtonComponent     bannerButton;

		/**
		 * グループバナーデータビューを初期化する
		 * @param MstGachaGroupData ガチャグループマスターデータ
		 * @param Action<GachaGroupBannerDataView> あるガチャグループが選択された際に呼び出されるコールバック関数
		 */
		public void Init(MstGachaGroupData mstGachaGroup, Action<GachaGroupBannerDataView> selectAction)
		{
			groupBanner.LoadImage(mstGachaGroup.gachaGroupId);

			// A negative iconType means no icon. Zero or above is passed to the image view as the
			// icon to load.
			if (mstGachaGroup.iconType < 0)
			{
				// アイコンが設定されていない場合、アイコンの表示をさせない
				icon.SafeActive(false);
			}
			else
			{
				icon.SafeActive();
				icon.LoadImage(mstGachaGroup.iconType);
			}

			// Passing this instance lets the owning list find the tapped banner's position.
			bannerButton.BtnInit(() => selectAction(this));
		}

		/**
		 * グループバナーを選択した状態にする
		 */
		public void Select()
		{
			frame.SafeActive();
		}

		/**
		 * グループバナーの選択状態を解除する
		 */
		public void Unselect()
		{
			frame.SafeActive(false);
		}
	}
}
