/*
 * Renders one idol icon from an IdolModel: the image path, a dimmed or white tint, a coming-soon
 * overlay that also disables the collider, and a left or right offset. Subscriptions are set
 * before the model's Initialize. Taps come through OnSelect, which plays a sound effect, while
 * OnForceSelect does the same activation and scroll silently.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    public class IdolPresenter : MonoBehaviour
    {
        [SerializeField]
        private GameImageView imgIcon;
        [SerializeField]
        private GameObject objComingSoon;
        [SerializeField]
        private BoxCollider colIcon;
        [SerializeField]
        private Color unSelectColor;
        [SerializeField]
        private UITexture texIcon;
        [SerializeField]
        private Transform trPositioner;

        private IIdolModel idolModel;

        public void Initialize(IdolModel model)
        {
            idolModel = model;

            idolModel.ResourcePath
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => SetIcon(s))
                .AddTo(gameObject);

            idolModel.IsActive
                .Subscribe(b => SetIconColor(b))
                .AddTo(gameObject);

            idolModel.IsDisplay
                .Subscribe(b => SetDisplay(b))
                .AddTo(gameObject);

            idolModel.IsRight
                .Subscribe(b => SetPosition(b))
                .AddTo(gameObject);

            idolModel.Initialize();
        }

        private void SetIcon(string path)
        {
            imgIcon.LoadImageName(path, false);
        }

        private void SetDisplay(bool isDisplay)
        {
            objComingSoon.SetActive(!isDisplay);
            // Hidden idols lose their collider, so their icon no longer receives taps.
            colIcon.enabled = isDisplay;
        }

        private void SetIconColor(bool isActive)
        {
            // Inactive icons take the inspector's unSelectColor; active ones are white.
            texIcon.color = !isActive ? unSelectColor : Color.white;
        }

        private void SetPosition(bool isLeft)
        {
            var posX = 90;
            var sign = !isLeft ? 1 : -1;
            // The offset is half of 90: +45 when the flag is false, -45 when it is true, keeping y
            // and setting z to 0.
            trPositioner.localPosition = new Vector3(posX * sign * 0.5f, trPositioner.localPosition.y);
        }

        public void OnSelect()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            OnForceSelect();
        }

        public void OnForceSelect()
        {
            idolModel.ActivateIcon(true);
            // Passes this icon's transform so the model can scroll the list to it.
            idolModel.Scroll(transform);
        }
    }
}
