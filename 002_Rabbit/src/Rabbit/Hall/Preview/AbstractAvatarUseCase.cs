/*
 * Holds the state of one avatar in the hall preview. The instance id and the item id, category and
 * position group are copied once from an MstAvatarItem record, and an effect flag can be changed
 * later. The movable subclass adds a reactive position and sorting order that views can subscribe
 * to. Subclasses define what playing or stopping a live motion does, and AvatarUseCase checks the
 * effect flag before either one acts.
 */
using UnityEngine;

namespace Rabbit.Hall.Preview {
	public abstract class AbstractAvatarUseCase {
		private readonly int _id;
		private readonly int _avatarItemId;
		private readonly Rabbit.Hall.Common.CATEGORY _category;
		private readonly int _positionGroup;
		private bool _effectEnabled;

		public abstract void PlayLiveMotion();
		public abstract void StopLiveMotion();

		protected AbstractAvatarUseCase(int id, MstAvatarItem mstAvatarItem) {
			_id = id;
			_avatarItemId = mstAvatarItem.AvatarItemID;
			// The raw master integer is cast straight to the enum, so a value with no named member
			// passes through unchanged.
			_category = (Rabbit.Hall.Common.CATEGORY)mstAvatarItem.Category;
			_positionGroup = mstAvatarItem.PositionGroup;
		}

		public int Id => _id;
		public int AvatarItemId => _avatarItemId;

		public Rabbit.Hall.Common.CATEGORY Category => _category;

		public int PositionGroup => _positionGroup;

		public bool EffectEnabled => _effectEnabled;

		public void SetEffectEnabled(bool enabled)
		{
			_effectEnabled = enabled;
		}
	}

	public abstract class AbstractMovableAvatarUseCase : AbstractAvatarUseCase, IMovableAvatar {
		private readonly UniRx.ReactiveProperty<Vector3> _position;

		/// <summary>
		/// The sorting order starts at 0 until SetSortingOrder is called.
		/// </summary>
		private readonly UniRx.ReactiveProperty<int> _sortingOrder = new UniRx.ReactiveProperty<int>();

		protected AbstractMovableAvatarUseCase(int id, MstAvatarItem mstAvatarItem) : base(id, mstAvatarItem) {
			// With this constructor the position starts at Vector3.zero.
			_position = new UniRx.ReactiveProperty<Vector3>();
		}

		protected AbstractMovableAvatarUseCase(int id, MstAvatarItem mstAvatarItem, Vector3 position) : base(
			id, mstAvatarItem) {
			_position = new UniRx.ReactiveProperty<Vector3>(position);
		}

		public UniRx.IReadOnlyReactiveProperty<int> SortingOrder => _sortingOrder;

		public UniRx.IReadOnlyReactiveProperty<Vector3> Position => _position;

		public void SetSortingOrder(int sortingOrder) {
			_sortingOrder.Value = sortingOrder;
		}

		public void SetPosition(Vector3 position) {
			_position.Value = position;
		}
		
		public void ResetPosition() {
			// Assigning the same value to a ReactiveProperty would emit nothing, so the current
			// position is forced out again to make subscribers redo their placement.
			_position.SetValueAndForceNotify(_position.Value);
		}
	}
}
