/*
 * Lays out an event unlock panel: Repositions re-runs the title table, detail grid, reward table
 * and content table one frame apart, then resets the anchors of the listed widgets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

	public class EventUnlockDataView : BaseDataView
	{

		public UITable tbContent;
		[Header("Content")]
		public UITable tbTitle;

		public UILabel lblMissionName;
		public UILabel lblStageName;
		public UILabel lblStageDifficult;
		public UILabel lblLostHp;
		public GameImageView jacketImageView;
		public UISprite spDifficultBG;
		public UILabel lblMissionContent;

		public string strDifficultBgName = "difficulty_{0:D2}";
		public GameObject objClearItem;
		public GameObject objNotClearItem;
		public GameObject objShadow;
		public ButtonComponent buttonComponent;

		public GameObject objSelectItem;

		[Header("detail")]
		public UIGrid gridDetail;
		public EventUnlockDetailView contentDataViewBase;

		[Header("reward")]
		public GameObject rewardBase;
		public UITable tbRewardItem;


		public List<UIWidget> wiAnchor;

		/// <summary>
		/// iTween終了後そのままだとチラ付く
		/// </summary>
		/// <returns>The reposition.</returns>
		public IEnumerator Repositions()
		{
			if (tbTitle != null)
			{
				tbTitle.Reposition();
			}

			// Each yield defers the next step by one frame, so the four repositions and the anchor
			// reset happen on five successive frames.
			yield return null;

			if (gridDetail != null)
			{
				gridDetail.Reposition();
			}

			yield return null;

			if (tbRewardItem != null)
			{
				tbRewardItem.Reposition();
			}

			yield return null;

			if (tbContent != null)
			{
				tbContent.Reposition();
			}

			yield return null;

			// wiAnchor must be assigned, since it is iterated without a null check.
			for (int i = 0; i < wiAnchor.Count; i++)
			{
				wiAnchor[i].ResetAnchors();
			}
		}
    }
