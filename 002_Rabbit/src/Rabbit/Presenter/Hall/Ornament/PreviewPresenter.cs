/*
 * Binds a PreviewModel to the ornament preview view: player visibility, shadow particle emission,
 * the play/stop button sprite, the motion label and the avatar item on display. When the model's
 * avatar changes, the previous item is removed through AvatarItemManager. The new item is then
 * built in a micro-coroutine. If that yields a transform while the player is active, motion
 * playback is switched on. _selectedAvatarItemId remembers the shown item so the next change can
 * remove it.
 */
using Rabbit.Helper.Hall.Ornament;
using Rabbit.Model.Hall.Ornament;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Ornament
{
	/// <summary>
	/// プレビュー画面.
	/// </summary>
	public class PreviewPresenter : MonoBehaviour
	{
		private const string BUTTON_ICON_SPRITE_NAME_PLAY = "preview_btn_play";
		private const string BUTTON_ICON_SPRITE_NAME_STOP = "preview_btn_stop";

        [SerializeField]
        private GameObject _objPreviewPlayer = null;
        [SerializeField]
        private UIButton _playerButton = null;
        [SerializeField]
        private ParticleSystem _particleShadow = null;
        [SerializeField]
        private UILabel _motionLabel = null;

        private AvatarItemManager _avatarItemGenerator = null;
        private PreviewModel _itemPreviewModel = null;
        /// <summary>
        /// -1 means no item is shown, the same value the model's AvatarItemID uses for no
        /// selection.
        /// </summary>
        private int _selectedAvatarItemId = -1;

		/// <summary>
		/// 初期化処理.
		/// </summary>
		/// <param name="previewModel">Preview model.</param>
		/// <param name="avatarItemGenerator">Avatar item generator.</param>
		public void Init(PreviewModel previewModel, AvatarItemManager avatarItemGenerator)
        {
            _itemPreviewModel    = previewModel;
            _avatarItemGenerator = avatarItemGenerator;
			_motionLabel.text    = MST_MESSAGE.HALL.MOTION_LABEL;

			_itemPreviewModel
				.IsActivePlayer
				.Subscribe(_objPreviewPlayer.SetActive)
				.AddTo(this);

			_itemPreviewModel
				.IsPlayerShadow
				.Subscribe(ChangePlayMode)
				.AddTo(this);

			_itemPreviewModel
				.Playing
				.Subscribe(e =>
				{
					// When not playing, the play sprite and the stop label are shown; when
					// playing, the reverse. Starting playback also activates the item effects, and
					// stopping clears them.
					_playerButton.normalSprite = !e ? BUTTON_ICON_SPRITE_NAME_PLAY : BUTTON_ICON_SPRITE_NAME_STOP;
					_motionLabel.text          = !e ? MST_MESSAGE.HALL.MOTION_LABEL_STOP : MST_MESSAGE.HALL.MOTION_LABEL_PLAY;

					if (e)
						_avatarItemGenerator.ActiveEffect(e);
					else
						_avatarItemGenerator.ClearEffect();

				})
				.AddTo(this);

			//アバター変更
			_itemPreviewModel
				.IAvatarModel
				.Subscribe(ChangePreviewAvatar)
				.AddTo(this);
		}

		/// <summary>
		/// 装飾物のプレビュー.
		/// </summary>
		private void ChangePreviewAvatar(IAvatarItemModel iAvatarModel)
		{
			int id = iAvatarModel.AvatarData.Value.AvatarItemID;

			// An ID of -1 removes the shown item and records -1 without creating anything.
			if(id == -1)
			{
				_avatarItemGenerator.Remove(_selectedAvatarItemId);
				_selectedAvatarItemId = id;
				return;
			}

			var category      = iAvatarModel.AvatarData.Value.Category;
			var positionGroup = iAvatarModel.AvatarData.Value.PositionGroup;

			// The old item is removed before creation of the new one starts.
			_avatarItemGenerator.Remove(_selectedAvatarItemId);
			// CreateCorutine runs as a UniRx micro-coroutine and reports through the observer, and
			// the subscription ends with this component.
			Observable.FromMicroCoroutine<Transform>(observer => _avatarItemGenerator.CreateCorutine(observer, id, category, positionGroup))
				.Subscribe(tr =>
				{
					if(tr != null)
					{
						// Playback starts automatically only when the created transform is
						// non-null and the player is active.
						if(_itemPreviewModel.IsActivePlayer.Value)
							_itemPreviewModel.OnChangePlayingMotion(true);
					}
				})
				.AddTo(this);

			// The ID is recorded at once, before the coroutine finishes, so a quick second change
			// removes this ID.
			_selectedAvatarItemId = id;
		}

		/// <summary>
		/// モードの書き換え.
		/// </summary>
		/// <param name="isPlay">If set to <c>true</c> is play.</param>
		private void ChangePlayMode(bool isPlay)
		{
			if(isPlay)
			{
				// The emission module is a handle onto the particle system, so enabling it through
				// the local copy affects the system; Play(true) also plays child systems.
				var particleShapeModule = _particleShadow.emission;
				particleShapeModule.enabled = true;
				_particleShadow.Play(true);
			}
			else
			{
				var particleShapeModule = _particleShadow.emission;
				// Stopping only disables emission, so particles already emitted finish their
				// lifetime.
				particleShapeModule.enabled = false;
			}
		}

		#region OnClick

		/// <summary>
		/// モーションの再生開始、停止.
		/// </summary>
		public void OnPlayMotion()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// The model toggles playback, and the button and label update through the Playing
			// subscription.
			_itemPreviewModel.OnSwitchPlayingMotion();
		}

		public void OnStopMotion()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// Forces playback off, whatever the current state.
			_itemPreviewModel.OnChangePlayingMotion(false);
		}

		#endregion

	}
}
