/*
 * Builds one sort button each for the red, green and blue attribute types. When a button is
 * tapped, the modal hides itself and reports the chosen type through the display option's
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using static APP_DEFINE.SORT;

public class RecommendedModalController : ModalController
{

		public UIGrid gridSortButtonParent;
		/// <summary>並びかえの個別ボタン</summary>
		public List<SortButton> sortBtns;
	
		/// <summary>表示する並び替え条件</summary>
		private CARD_SORT_TYPE[] sortTypeList = new CARD_SORT_TYPE[] {
				CARD_SORT_TYPE.ATTRIBUTE_RED,
				CARD_SORT_TYPE.ATTRIBUTE_GREEN,
				CARD_SORT_TYPE.ATTRIBUTE_BLUE
		};
	
		/// <summary>
		/// The as cast gives null when the modal was opened with any other option type.
		/// </summary>
		private RecommendedModalDisplayOption recommendedModalDispOpt {
				get { return modalDispOpt as RecommendedModalDisplayOption; }
		}
	
		/// <summary>初期化</summary>
		protected override void ViewActionPrep ()
		{
				CreateSortButton ();
		}
	
		#region 並び替えの生成
		/// <summary>並びかえボタンの生成</summary>
		private void CreateSortButton ()
		{			
				// 先に消しておく
				UtilComponent.DestroyChildren (gridSortButtonParent.gameObject);
			
				Transform gridTrans = gridSortButtonParent.transform;
				foreach (CARD_SORT_TYPE type in sortTypeList) {
						// Each button's object is named by its enum's integer value.
						var button = PrefabBehaviour.Load<SortButton> (PREFAB_PATH.PARTS.SORT.SORT_BUTTON_VIEW, gridTrans, string.Format ("{0}", (int)type));
						button.SetButton (type);
						button.InitBtn (button.buttonComponent, OnSortButton);
						button.ViewWillApper ();
			
						sortBtns.Add (button);												
				}
			
				gridSortButtonParent.Reposition ();
			
				ViewPreped ();
		}
	
		/// <summary>並び替え押下処理</summary>
		public void OnSortButton (BaseDataView data)
		{
				SortButton button = data as SortButton;
				// The modal is hidden before the callback runs, so the callback acts after this
				// modal begins closing.
				HideModal ();
				// 並び替えの種類別でコールバックを呼ぶ
				if (null != recommendedModalDispOpt.sortEndCallback) {
						// The first argument is always CARD_SORT_TYPE.NOT, and the second is the
						// tapped button's type.
						recommendedModalDispOpt.sortEndCallback (CARD_SORT_TYPE.NOT, button.sortType);
				}
		}
		#endregion
}
