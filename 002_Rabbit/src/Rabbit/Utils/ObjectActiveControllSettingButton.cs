/*
 * Button that flips a stored boolean option and shows one of two object groups to match it. The
 * option is read with a default of true, so until it is first saved the active group shows and the
 * inactive group is hidden.
 */
using UnityEngine;
using Rabbit.Utils;

namespace Rabbit.Utils {
	public class ObjectActiveControllSettingButton : ButtonComponent {
	
		[SerializeField]
		private ObjectActiveControllComponent activeControll;
		[SerializeField]
		private ObjectActiveControllComponent inactiveControll;
		[SerializeField]
		private string recordKey = "event_0713_quality_setting";

		public override void Awake() {
			base.Awake();

			bool record = Cache.kvsOption.GetBool(this.recordKey, true);
			// Init(99) activates every object in a list of up to 99 entries, and Init(0)
			// deactivates them all.
			this.activeControll.Init(record ? 99 : 0);
			this.inactiveControll.Init(record ? 0 : 99);
		}

		public override void Done() {
			base.Done();

			// Reads the current value, negates it and stores it, then applies the same group
			// switch as Awake.
			bool record = !Cache.kvsOption.GetBool(this.recordKey, true);
			Cache.kvsOption.SetBool(this.recordKey, record, true);
			this.activeControll.Init(record ? 99 : 0);
			this.inactiveControll.Init(record ? 0 : 99);
		}
	}
}
