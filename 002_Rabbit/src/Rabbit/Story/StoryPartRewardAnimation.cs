/*
 * Shows the reward screen for a newly released story part. SetData stores the part id and turns
 * the optional reward payload into item records. ViewActionPrep then fills in the part title and
 * number and hands those records to the reward views in order. The decide button closes the dialog
 * before it runs the caller's decide action.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Story
{
	public class StoryPartRewardAnimation : BaseDialogController
	{
		public override string PrefabName 
		{ 
			get 
			{
				return "StoryPartReleaseRewardAnimation"; 
			}
		}

		[Header("[------文言------]")]
		[SerializeField]
		private UILabel partReleaseTitle;
		[SerializeField]
		private UILabel partReleaseNo;
		[SerializeField]
		private GameImageView getRewardTextImage;

		[Header("[------獲得アイテム情報------]")]
		[SerializeField]
		private List<StoryPartRewardDataView> rewardDataViewList;

		private int partId;
		private System.Action onAnimationFinished;
		private List<ItemApiData> rewardItemData = new List<ItemApiData>();

        public override DialogController SetData(params object[] args)
        {
			partId = (int)args[0];

			// With only the part id passed, rewardItemData stays empty, so SetItemInfo fills no
			// reward view.
			if(args.Length < 2)	return this;

            var itemData = (AppData)args[1];
            if (itemData.IsArray)
            {
                foreach(AppData itemAppData in itemData)
                {
                    rewardItemData.Add(new ItemApiData(itemAppData));
                }
            }
            else if (itemData.IsMap)
            {
                foreach (KeyValuePair<object, object> itemAppData in itemData)
                {
                    rewardItemData.Add(new ItemApiData((AppData)itemAppData.Value));
                }
            }    

            return this;
        }

        protected override void ViewActionPrep()
		{
			SetPartInfo();

			SetItemInfo();

			ViewPreped();
		}

		protected virtual void SetPartInfo()
		{
			if(getRewardTextImage != null) getRewardTextImage.LoadImageTypeImage();

			partReleaseTitle.SetLabel(MST_MESSAGE.STORY.PART_RELEASE_TITLE);		

			int partNo = Cache.mst.scenarioPart[partId].partNo;
			partReleaseNo.SetLabel(string.Format(MST_MESSAGE.STORY.PART_NO, partNo));
		}

		protected virtual void SetItemInfo()
		{
			// Views and items are paired by index up to the shorter list. For example, 3 views and
			// 2 items fill views 0 and 1 and leave view 2 unchanged.
			for (int i = 0;  i < rewardDataViewList.Count && i < rewardItemData.Count; i++)
			{
				rewardDataViewList[i].SetItemData(rewardItemData[i]);
			}
		}

		public override void OnAndroidBackButton()
		{
			// 報酬アニメーション中なら戻れないようにする
		}

		public override void OnDecideButton()
		{
			// The dialog is hidden before decideAction runs, so the callback sees it already
			// closing.
			Hide();
			if (decideAction != null) {
				decideAction ();
			}	
		}
	}
}
