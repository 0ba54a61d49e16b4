/*
 * Shows a lesson flag's title and places the flag horizontally from an ILessonFlagModel, keeping
 * the local y and setting z to 0. Subscriptions are made before the model's Initialize.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Map
{
    using Model.RabbitNote.Map;

    public class LessonFlagPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblLessonTitle;

        public void Initialize(ILessonFlagModel model)
        {
            model.LessonTitle
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => lblLessonTitle.text = s)
                .AddTo(gameObject);

            model.PosX
                .Subscribe(posX => transform.localPosition = new Vector3(posX, transform.localPosition.y))
                .AddTo(gameObject);

            model.Initialize();
        }
    }
}
