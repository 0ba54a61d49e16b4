/*
 * Drives a shop item preview from a PreviewModel. Init must be called once with the model, and
 * from then on each model stream updates the 3D preview and its controls. A new preview first
 * removes the item spawned for the last one, using its remembered avatar item id. It then builds
 * the new item through the factory coroutine, resets motion, and shows the background and sub
 * camera only for stage walls. The empty, motion, shadow and playing streams toggle the play
 * button, label and shadow particles, and button clicks send motion changes back to the model.
 */
using Rabbit.Helper.Hall;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PreviewPresenter : MonoBehaviour
    {
        private const string BUTTON_ICON_SPRITE_NAME_PLAY = "preview_btn_play";
        private const string BUTTON_ICON_SPRITE_NAME_STOP = "preview_btn_stop";

		[SerializeField] GameObject _objPlayerButton = null;
		[SerializeField] UIButton _playerButton = null;

		[SerializeField] UnityEngine.ParticleSystem _particleShadow = null;

		[SerializeField] UILabel _motionLabel = null;

        [SerializeField] PreviewItemFactory _previewItemFactory = null;
        [SerializeField] GameObject _objBackground = null;
        [SerializeField] PreviewRenderer _previewRenderer = null;

        private PreviewModel _previewModel = null;

        /// <summary>
        /// Avatar item id of the item the factory built last, kept so the next preview or OnEmpty
        /// can remove it; it is reset to 0 once cleared.
        /// </summary>
        private int _previewAvatarItemId;

        public void Init(PreviewModel preveiwModel)
        {
            _previewModel = preveiwModel;
            _previewModel.OnUpdatePreview
                .Subscribe(e =>
                {
                    // Removal uses the id stored by the previous preview, so it must run before
                    // that id is overwritten with the new one.
                    _previewItemFactory.Remove(_previewAvatarItemId);
                    _previewAvatarItemId = e.ItemData.AvatarItemId;

                    // The factory coroutine runs as a UniRx micro coroutine, and the inner
                    // callback fires only after it completes, so motion reset and wall setup act
                    // on the finished item.
                    Observable
                        .FromMicroCoroutine(_ => _previewItemFactory.CreateCorutine(e))
                        .Subscribe(_ =>
                        {
							preveiwModel.InitMotion();

                            // Both the background object and the renderer's sub camera are on only
                            // when the category is StageWall, and off for every other category.
                            _objBackground.SetActive(e.ItemData.Category == (int)CATEGORY.StageWall);
                            _previewRenderer.ToggleSub3Camera(e.ItemData.Category == (int)CATEGORY.StageWall);
                        })
                        .AddTo(this);
                })
            .AddTo(this);
			
			_previewModel.OnEmpty
				.Subscribe(_ => OnEmpty())
				.AddTo(this);

            _previewModel.IsMotion
                .Subscribe(e =>
                {
                    _objPlayerButton.SetActive(e);
					// The label is rewritten on every IsMotion value, with the idol text chosen
					// from IsIdol at that moment.
					if(_previewModel.IsIdol){
						_motionLabel.text = MST_MESSAGE.HALL.MOTION_LABEL_IDOL;
					}
					else{
						_motionLabel.text = MST_MESSAGE.HALL.MOTION_LABEL;
					}
                })
            .AddTo(this);

            _previewModel.IsPlayerShadow
                .Subscribe(e =>
                {
                    // emission is a struct handle onto the particle system, so setting enabled on
                    // this local copy still changes the system; Play(true) also starts child
                    // systems.
                    var emmision = _particleShadow.emission;
                    if (e)
                    {
                        emmision.enabled = true;
                        _particleShadow.Play(true);
                    }
                    else
                    {
                        emmision.enabled = false;
                    }
                })
            .AddTo(this);
			
			_previewModel.Playing
                .Subscribe(e =>
                {
					// For idols the button always shows the play icon and the label keeps the text
					// set by IsMotion. Otherwise true shows the stop icon with the play label, and
					// false shows the play icon with the stop label.
					if(_previewModel.IsIdol){
						_playerButton.normalSprite = BUTTON_ICON_SPRITE_NAME_PLAY;
					}
					else {
						_playerButton.normalSprite = !e ? BUTTON_ICON_SPRITE_NAME_PLAY : BUTTON_ICON_SPRITE_NAME_STOP;
						_motionLabel.text = !e ? MST_MESSAGE.HALL.MOTION_LABEL_STOP : MST_MESSAGE.HALL.MOTION_LABEL_PLAY;
					}	
                }).AddTo(this);
        }

		/// <summary>
		/// Clears the preview: removes the current item, hides the play button, forgets its id and
		/// stops new shadow particles without clearing ones already emitted.
		/// </summary>
		private void OnEmpty(){
			
			_previewItemFactory.Remove(_previewAvatarItemId);
			_objPlayerButton.SetActive(false);
			_previewAvatarItemId = 0;
			var emmision = _particleShadow.emission;
            emmision.enabled = false;
		}
		
        public void OnClickPlayAnimation()
        {
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			_previewModel.SwitchMotion();
        }
		
		public void OnClickStopAnimation()
        {
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			_previewModel.StandbyMotion();
        }

		
		void OnDestroy()
        {
            // Init may never have run, so the model is checked before its subscriptions are
            // released.
            if (_previewModel != null)
            {
                _previewModel.UnSubscribe();
            }
        }
    }
}
