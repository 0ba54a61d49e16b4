/*
 * Shows device status by binding a charging icon, a battery slider, clock text and an optional
 * status object to streams on a device status model. Every frame it asks the model to refresh the
 * time and the battery, and the bindings pick up any changes. The back button returns to the hall
 * top page.
 */
namespace Rabbit.Presenter.Hall
{
	using Model.Hall;
	using UniRx.Triggers;
	using UniRx;
	using UnityEngine;

	public class DeviceStatusPresenter : MonoBehaviour
	{
		[SerializeField]
		private GameObject _status;
		[SerializeField]
		private UISlider _remainingBattery;
		[SerializeField]
		private GameObject _chargingIcon;
		[SerializeField]
		private UILabel _currentTime;

		private IDeviceStatusModel _deviceStatusModel;

		/// <summary>
		/// Init the specified deviceStatusModel.
		/// </summary>
		/// <param name="deviceStatusModel">Device status model.</param>
		public void Init(IDeviceStatusModel deviceStatusModel)
		{
			_deviceStatusModel = deviceStatusModel;
			// Values equal to the icon's current activeSelf are skipped, so SetActive runs only on
			// a real change.
			deviceStatusModel.Charging.Where(e => e != _chargingIcon.activeSelf).Subscribe(_chargingIcon.SetActive).AddTo(this);
			// The battery percentage is scaled to the slider's 0–1 range; e.g. 75 becomes 0.75.
			deviceStatusModel.RemainingBattery.Select(x => (float)x / 100.0f).Subscribe(x => _remainingBattery.value = x).AddTo(this);
			deviceStatusModel.CurrentTime.Subscribe(s => _currentTime.text = s).AddTo(this);
			// The status object is optional, and its binding is skipped when it is not assigned.
			if (_status != null)
			{
				deviceStatusModel.Active.Subscribe(_status.SetActive).AddTo(this);
			}
			// Polls the model every frame for as long as this component lives.
			this.UpdateAsObservable().Subscribe(_ =>
			{
				_deviceStatusModel.UpdateTime();
				_deviceStatusModel.UpdateBattery();
			}).AddTo(this);
		}

		/// <summary>
		/// Raises the click back button event.
		/// </summary>
		public void OnClickBackButton()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			var panelDisplayOption = new HallTopAndPreviewPanelOption();
			var hallPageOption = new HallPageOption(panelDisplayOption);
			AppMgrs.scene.Next(hallPageOption, panelDisplayOption);
		}
	}
}
