/*
 * Fills one lesson grid entry from an ILessonGridModel: title, grid type text, progress, a
 * main-clear icon and a shared label colour. Every subscription exists before the model's
 * Initialize runs. Null or empty strings are ignored, leaving the earlier text.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    public class LessonGridPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblLessonTitle;
        [SerializeField]
        private UILabel lblGridTypeText;
        [SerializeField]
        private UILabel lblProgress;
        [SerializeField]
        private GameObject objMainClearIcon;

        public void Initialize(ILessonGridModel gridModel)
        {
            gridModel.LessonTitle
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s =>
                {
                    lblLessonTitle.text = s;
                    // The title label is only ever switched on here, so if it starts inactive it
                    // stays hidden until a non-empty title arrives.
                    lblLessonTitle.gameObject.SetActive(true);
                })
                .AddTo(gameObject);

            gridModel.GridTypeText
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => lblGridTypeText.text = s)
                .AddTo(gameObject);

            gridModel.GridProgress
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => lblProgress.text = s)
                .AddTo(gameObject);

            gridModel.IsActivateMainClearIcon
                .Subscribe(isActive => objMainClearIcon.SetActive(isActive))
                .AddTo(gameObject);

            gridModel.LabelColor
                .Subscribe(color =>
                {
                    // Type and progress labels always share one colour; the title label keeps its
                    // own.
                    lblGridTypeText.color = color;
                    lblProgress.color = color;
                })
                .AddTo(gameObject);

            gridModel.Initialize();
        }
    }
}
