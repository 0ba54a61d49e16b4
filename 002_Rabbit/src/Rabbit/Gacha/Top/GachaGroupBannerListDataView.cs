/*
 * Manages the scrolling list of gacha-group banners and tracks which one is selected. It creates
 * one banner prefab per group under the grid and keeps a single selected banner, so selecting
 * another banner clears the previous frame. A tapped banner's sibling index is published through a
 * subject to subscribers. Selecting by index from code only updates the frame and publishes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace Rabbit.Gacha.Top
{
	//=========================================================
	/**
	 * グループバナーリストデータビュー
	 */
	//=========================================================
	public class GachaGroupBannerListDataView : ContentsBehaviour
	{
		[SerializeField] UIScrollView scrollView;
		[SerializeField] UIGrid       grid;

		GachaGroupBannerDataView selectedBanner;

		/// <summary>
		/// Emits the grid child index of each banner chosen by tap.
		/// </summary>
		readonly Subject<int> subject = new Subject<int>();

		public IObservable<int> OnSelectGachaGroupBanner()
		{
			return subject;
		}

		/**
		 * グループバナーリストデータビューをロードする
		 * @param IEnumerable<MstGachaGroupData> ガチャグループマスターデータ
		 */
		public void LoadGachaGroupBannerDataView(IEnumerable<MstGachaGroupData> openGachaGroupData)
		{
			openGachaGroupData.Foreach(mstGachaGroup =>
				{
					// Banners are created as grid children in the order given, so their sibling
					// index matches their position in the input.
					GachaGroupBannerDataView groupBannerDataView = Load<GachaGroupBannerDataView>(PREFAB_PATH.PARTS.GACHA.GACHA_GROUP_BANNER_DATA_VIEW, grid.transform);

					groupBannerDataView.Init(mstGachaGroup, OnSelectBanner);
					groupBannerDataView.SafeActive();
				});
		}

		/**
		 * バナーを選択状態にする
		 * @param int バナーのインデックス
		 */
		public void SelectBanner(int index)
		{
			// The index is a grid child position, the same value that OnSelectBanner publishes.
			Transform        childTransform = grid.GetChild(index);
			GachaGroupBannerDataView banner = childTransform.GetComponent<GachaGroupBannerDataView>();

			UpdateSelectedBanner(banner);
		}

		private void OnSelectBanner(GachaGroupBannerDataView banner)
		{
			UpdateSelectedBanner(banner);
			subject.OnNext(selectedBanner.transform.GetSiblingIndex());
		}

		private void UpdateSelectedBanner(GachaGroupBannerDataView banner)
		{
			// Nothing is selected before the first selection, so the first call only selects.
			if (selectedBanner != null)
			{
				selectedBanner.Unselect();
			}

			selectedBanner = banner;
			selectedBanner.Select();
		}
	}
}
