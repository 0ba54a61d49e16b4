/*
 * Keeps the hall header title in step with the model's PanelTitle stream and sets the costume
 * button text once, if that label is assigned. OnNextToHallTop plays a sound and moves to the hall
 * top scene.
 */
namespace Rabbit.Model.Hall
{
	using UniRx;
	using UnityEngine;

	public class HallHeaderMenuPresenter : MonoBehaviour
	{
		[SerializeField]
		UILabel _lblPanelTitle;

		[SerializeField]
		UILabel _costumeButonLabel;

		HallHeaderMenuModel _headerMenuModel;

		public void Init(HallHeaderMenuModel headerMenuModel, GameObject objDeviceStatus)
		{
			this._headerMenuModel = headerMenuModel;

			this._headerMenuModel.PanelTitle.Subscribe(e =>
			{
				this._lblPanelTitle.text = e;
			})
			.AddTo(this);

			if (_costumeButonLabel != null)
			{
				_costumeButonLabel.text = MST_MESSAGE.HALL.BACKSTAGE_CLOTH;
			}
		}

		public void OnNextToHallTop()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// The same option object goes both inside the page option and as the scene parameter.
			var param = new HallTopAndPreviewPanelOption();
			var pageOption = new HallPageOption(param);
			AppMgrs.scene.Next(pageOption, param, true);
		}
	}
}
