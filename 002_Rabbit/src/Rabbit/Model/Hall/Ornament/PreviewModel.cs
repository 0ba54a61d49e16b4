/*
 * Holds the selected item for the ornament preview. ChangeSelectItem builds an AvatarPosition,
 * which is empty when the id is missing from the master data, and wraps it through
 * AvatarItemFactory. It turns the player on only when the item's motion flag is set, and then
 * starts playback at once. The play and switch methods keep Playing, the shadow flag and the
 * model's animation in step.
 */
using UniRx;

namespace Rabbit.Model.Hall.Ornament {
	public class PreviewModel : IPreviewModel {
		
		private readonly AvatarItemFactory _avatarItemFactory = new AvatarItemFactory();
		
		private readonly ReactiveProperty<bool> _isActivePlayer;
		private readonly ReactiveProperty<bool> _isPlayerShadow;
		
		private readonly ReactiveProperty<bool> _playing;
		
		private readonly ReactiveProperty<IAvatarItemModel> _iAvatarModel;

		public PreviewModel() {
			_isActivePlayer = new ReactiveProperty<bool>(false);
			_isPlayerShadow = new ReactiveProperty<bool>(false);
			_playing = new ReactiveProperty<bool>(false);
			// Starting with an empty placeholder means IAvatarModel has a model before any item is
			// selected.
			_iAvatarModel = new ReactiveProperty<IAvatarItemModel>(new AvatarItemModel(new AvatarPosition()));
		}

		public IReadOnlyReactiveProperty<bool> IsActivePlayer => _isActivePlayer;
		public IReadOnlyReactiveProperty<bool> IsPlayerShadow => _isPlayerShadow;
		public IReadOnlyReactiveProperty<bool> Playing => _playing;

		public IReadOnlyReactiveProperty<IAvatarItemModel> IAvatarModel => _iAvatarModel;

		public void ChangeSelectItem(int avatarItemId) {
			AvatarPosition avatar = null;
			if (Cache.mst.AvatarItem.ContainsKey(avatarItemId)) {
				avatar = new AvatarPosition(avatarItemId);
			} else {
				avatar = new AvatarPosition();
			}
			_iAvatarModel.Value = _avatarItemFactory.Create(avatar);
			_isActivePlayer.Value = _iAvatarModel.Value.AvatarData.Value.MotionFlg;
			_isPlayerShadow.Value = false;
			// Playback starts only for items with motion, so the casts below are reached from here
			// only in that case.
			if (_isActivePlayer.Value) {
				this.OnChangePlayingMotion(true);
			}
		}

		public void OnSwitchPlayingMotion() {
			// The selected model must be an AnimationAvatarItemModel. For any other type the as
			// cast gives null and the last line throws.
			var avatar = _iAvatarModel.Value as AnimationAvatarItemModel;
			_isPlayerShadow.Value = !_isPlayerShadow.Value;
			// The value is forced out so every toggle reaches subscribers.
			_playing.SetValueAndForceNotify(!_playing.Value);
			avatar.SwitchPlayintAnimation();
		}

		public void OnChangePlayingMotion(bool isPlay) {
			var avatar = _iAvatarModel.Value as AnimationAvatarItemModel;
			_isPlayerShadow.Value = isPlay;
			_playing.SetValueAndForceNotify(isPlay);
			avatar.ChangePlayintAnimation(isPlay);
		}
	}
}
