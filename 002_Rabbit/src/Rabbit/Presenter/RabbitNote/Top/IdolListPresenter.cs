/*
 * Drives a horizontally centred list of idol icons from an IIdolListModel. Centring requests from
 * the model snap the list onto the given icon. Each change of the current idol publishes its
 * profile id through CharaProfileId. Initialize must run before CharaProfileId is read, because
 * the property is created there.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    public class IdolListPresenter : MonoBehaviour
    {
        [SerializeField]
        private Transform trParent;
        [SerializeField]
        private UICenterOnChild centerOnChild;

        /// <summary>
        /// Captured in Awake from the inspector value, because the spring strength is held at 0
        /// between centring calls.
        /// </summary>
        private float defaultSpringStrength;

        private IIdolListModel idolListModel;

        private ReactiveProperty<int> _charaProfileId;
        public ReactiveProperty<int> CharaProfileId
        {
            get { return _charaProfileId; }
        }

        private void Awake()
        {
            defaultSpringStrength = centerOnChild.springStrength;
        }

        public void Initialize(IIdolListModel idolListModel)
        {
            // Created here, so each Initialize gives a fresh property and subscribers to an
            // earlier one stop receiving ids.
            _charaProfileId = new ReactiveProperty<int>();
            this.idolListModel = idolListModel;

            this.idolListModel.CenterIcon
                .Where(tr => tr != null)
                .Subscribe(tr => CenteringIcon(tr))
                .AddTo(gameObject);

            this.idolListModel.CurrentIdolModel
                .Where(model => model != null)
                .Subscribe(model => UpdateIdolModel(model))
                .AddTo(gameObject);
        }

        public void ViewDidAppear()
        {
            centerOnChild.springStrength = 0;
            centerOnChild.Recenter();
        }

        private void CenteringIcon(Transform tr)
        {
            // The inspector strength applies only to this CenterOn call and drops back to 0
            // afterwards, the same value ViewDidAppear uses for its recentre.
            centerOnChild.springStrength = defaultSpringStrength;
            centerOnChild.CenterOn(tr);
            centerOnChild.springStrength = 0;
        }

        private void UpdateIdolModel(IIdolModel currentModel)
        {
            _charaProfileId.Value = currentModel.GetMstCharaProfile().charaProfileId;
        }

        public void AddChild(Transform child)
        {
            child.SetParent(trParent, false);
        }
    }
}
