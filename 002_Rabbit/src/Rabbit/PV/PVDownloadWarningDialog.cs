/*
 * A download warning dialog that loads the configured banner image during prep before reporting
 * itself ready. The Android back key acts as cancel.
 */
using UnityEngine;

namespace Rabbit.PV
{
	public class PVDownloadWarningDialog : BaseDialogController
	{
		[SerializeField] private GameImageView _banner;

		public override string Path
		{
			get { return "Prefabs/Dialog/PV/PVDownloadWarningDialog"; }
		}

		protected override void ViewActionPrep()
		{
			_banner.LoadImageName(MST_CONFING.PV_BANNER_PATH);
			ViewPreped();
		}

		public override void OnAndroidBackButton()
		{
			OnCancelButton();
		}
	}
}
