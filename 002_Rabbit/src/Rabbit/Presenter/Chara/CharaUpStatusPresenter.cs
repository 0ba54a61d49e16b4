/*
 * Shows a character's status gains by binding four model streams to labels. Initialize subscribes
 * to every stream first and starts the model last, so no early value is missed.
 */
using UniRx;
using UnityEngine;
using Rabbit.Model.Chara;
using Rabbit.Model;
namespace Rabbit.Presenter.Chara
{
    public class CharaUpStatusPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblName = null;
        [SerializeField]
        private UILabel lblShout = null;
        [SerializeField]
        private UILabel lblBeat = null;
        [SerializeField]
        private UILabel lblMelody = null;

        public void Initialize(ICharaUpStatusModel model)
        {
            // Null or empty names are filtered out, so the label keeps its previous text instead
            // of going blank.
            model.Name.Where(s => !string.IsNullOrEmpty(s)).Subscribe(s =>
            {
                lblName.text = s;
            }).AddTo(gameObject); ;

            model.Shout.Subscribe(param =>
            {
                // Gains are shown with a leading plus; a Shout of 12 shows as "+12", and a
                // negative value would show as "+-3".
                lblShout.text = string.Format("+{0}", param);
            }).AddTo(gameObject);

            model.Beat.Subscribe(param =>
            {
                lblBeat.text = string.Format("+{0}", param);
            }).AddTo(gameObject);

            model.Melody.Subscribe(param =>
            {
                lblMelody.text = string.Format("+{0}", param);
            }).AddTo(gameObject);

            // Runs after all subscriptions so values the model publishes while initializing reach
            // the labels.
            model.Initialize();
        }
    }
}
