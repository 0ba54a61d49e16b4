/*
 * Shows the reward item's image. SetData must supply a MofuGameCareRewardData before preparation,
 * since ViewActionPrep reads its ItemId; without an image view, only the prepared state is
 * signalled.
 */
using UnityEngine;

namespace Rabbit.MofuGame.Top
{
	/// <summary>
	/// アイテム獲得の演出.
	/// </summary>
	public class MofuGameGetRewardDialogController : BaseDialogController
	{
		[SerializeField] GameImageView itemImage;
		MofuGameCareRewardData itemApiData;
	
		public override string Path { get { return "Prefabs/Dialog/MofuGame/MofuGameGetRewardDialog"; } }

		public override DialogController SetData (params object[] args)
		{
			this.itemApiData = GetArgs<MofuGameCareRewardData> (0, args);
			return this;
		}

		protected override void ViewActionPrep ()
		{
			if (null != itemImage) {
				itemImage.LoadItemImage (itemApiData.ItemId);
			}

			base.ViewPreped ();

		}
	}
}
