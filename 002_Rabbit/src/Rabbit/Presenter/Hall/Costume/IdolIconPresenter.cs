/*
 * Sets an idol icon's texture once from the model, grayed when not owned and white when owned, and
 * forwards clicks to the model.
 */
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class IdolIconPresenter : MonoBehaviour
    {
        [SerializeField]
        private UITexture _idolIconTexture = null;

        private IIdolIconModel _idolIconModel;

        public void Init(IIdolIconModel idolIconModel)
        {
            _idolIconModel = idolIconModel;

            _idolIconTexture.color = !_idolIconModel.IsOwn ? Color.gray : Color.white;
            _idolIconTexture.mainTexture = _idolIconModel.Texture;
        }

        public void OnClickIdolIcon()
        {
            _idolIconModel.NotifySelected();
        }
    }
}
