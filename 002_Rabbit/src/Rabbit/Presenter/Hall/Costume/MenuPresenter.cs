/*
 * Fills the costume menu labels from message constants. The back and ornament buttons each play
 * the confirm sound and move the scene to a hall page built from a panel option.
 */
namespace Rabbit.Presenter.Hall.Costume
{
	using Hall;
	using UnityEngine;

	public class MenuPresenter : MonoBehaviour
	{
		[SerializeField]
		private UILabel _headerLabel;
		[SerializeField]
		private UILabel _ornamentButtonLabel;
		[SerializeField]
		private UILabel _dressButtonLabel;

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			// The labels are set once here and are not updated afterwards.
			_headerLabel.text = MST_MESSAGE.HALL.HEADER_HALL_CLOTH;
			_ornamentButtonLabel.text = MST_MESSAGE.HALL.BACKSTAGE_ORNAMENT;
			_dressButtonLabel.text = MST_MESSAGE.HALL.CHANGE_CLOTH;
		}

		/// <summary>
		/// Raises the click back button event.
		/// </summary>
		public void OnClickBackButton()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			var panelDisplayOption = new HallTopAndPreviewPanelOption();
			var hallPageOption = new HallPageOption(panelDisplayOption);
			// The same panel option is passed both inside the HallPageOption and as the second
			// argument.
			AppMgrs.scene.Next(hallPageOption, panelDisplayOption);
		}

		/// <summary>
		/// Raises the click ornament button event.
		/// </summary>
		public void OnClickOrnamentButton()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// Builds the ornament panel as the destination, using the same call pattern as the
			// back button.
			var panelDisplayOption = new HallOrnamentPanelOption();
			var hallPageOption = new HallPageOption(panelDisplayOption);
			AppMgrs.scene.Next(hallPageOption, panelDisplayOption);
		}
	}
}
