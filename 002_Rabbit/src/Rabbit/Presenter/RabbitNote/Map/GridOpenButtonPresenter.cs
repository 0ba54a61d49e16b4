/*
 * Shows or hides three open buttons for a grid cell as the model's three boolean streams emit:
 * item only, SP only, and item plus SP. Each stream toggles one GameObject on its own, independent
 * of the other two. The subscriptions are made before model.Initialize is called, so any values
 * the model emits during initialization reach the buttons. UpdateSp passes an SP amount straight
 * to the model.
 */
using Rabbit.Model.RabbitNote.Map;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Map
{
    public class GridOpenButtonPresenter : MonoBehaviour
    {
        [SerializeField]
        private GameObject objOpenItemButton;

        [SerializeField]
        private GameObject objOpenSpButton;

        [SerializeField]
        private GameObject objOpenItemAndSpButton;

        [SerializeField]
        private UILabel lblSp;

        IGridOpenButtonModel model;

        public void Initialize(IGridOpenButtonModel model)
        {
            this.model = model;

            model.ActivateItemOpenButton.Subscribe(b => ActivateItemOpenButton(b))
                .AddTo(this.gameObject);

            model.ActivateSpOpenButton.Subscribe(b => ActivateSpOpenButton(b))
                .AddTo(this.gameObject);

            model.ActivateItemAndSpOpenButton.Subscribe(b => ActivateItemAndSpOpenButton(b))
                .AddTo(this.gameObject);

            this.model.Initialize();
        }

        public void UpdateSp(int sp)
        {
            model.UpdateSp(sp);
        }

        void ActivateItemOpenButton(bool isActive)
        {
            objOpenItemButton.SetActive(isActive);
        }

        void ActivateSpOpenButton(bool isActive)
        {
            objOpenSpButton.SetActive(isActive);
        }

        void ActivateItemAndSpOpenButton(bool isActive)
        {
            objOpenItemAndSpButton.SetActive(isActive);
        }

        void SetSpLabel(int sp)
        {
            lblSp.text = sp.ToString("#,0");
        }
    }
}
