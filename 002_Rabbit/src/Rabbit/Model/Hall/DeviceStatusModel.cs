/*
 * Exposes device battery level, charging state and clock text as reactive properties for the hall
 * screen, refreshed only when UpdateTime and UpdateBattery are called. Active starts true and is
 * the one writable property.
 */
using System;
using UniRx;

namespace Rabbit.Model.Hall
{
	public class DeviceStatusModel : IDeviceStatusModel
	{
		private readonly ReactiveProperty<int> _remainingBattery = new ReactiveProperty<int>();
		private readonly ReactiveProperty<bool> _charging = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<string> _currentTime = new ReactiveProperty<string>();
		private readonly ReactiveProperty<bool> _active = new ReactiveProperty<bool>(true);

		public IReadOnlyReactiveProperty<int> RemainingBattery { get { return _remainingBattery; } }
		public IReadOnlyReactiveProperty<bool> Charging { get { return _charging; } }
		public IReadOnlyReactiveProperty<string> CurrentTime { get { return _currentTime; } }
		public IReactiveProperty<bool> Active { get { return _active; } }

		public void UpdateTime()
		{
			// Formatted with the current culture's short time pattern.
			_currentTime.Value = DateTime.Now.ToShortTimeString();
		}

		public void UpdateBattery()
		{
			var battery = BatteryManager.GetBatteryInfo();
			// Androidがそもそもdoubleではなくもintでバッテリー残量を返却するため、受け手もintのほうがいいだろう.
			if (battery != _remainingBattery.Value)
			{
				_remainingBattery.Value = battery;
			}
			// Any plugged status above zero counts as charging, whatever kind of power source it
			// is.
			_charging.Value = BatteryManager.GetPluggedStatus() > 0;
		}
	}
}
