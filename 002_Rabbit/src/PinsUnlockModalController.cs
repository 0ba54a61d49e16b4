
public class PinsUnlockModalController : ModalController
{
		public GameImageView pinsImage;
	
		/// <summary>
		/// The item image loads only when a "pinsId" option is passed; otherwise the view is still
		/// marked prepared.
		/// </summary>
		protected override void ViewActionPrep ()
		{
				if (modalDispOpt.option.ContainsKey ("pinsId")) {
						pinsImage.LoadItemImage ((int)modalDispOpt.option ["pinsId"]);
				}
				ViewPreped ();
	
		}

}
