/*
 * Shows or hides the color pallet object whenever the model's DisplayColorPallet stream emits, for
 * as long as this component exists.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class ColorPalletPresenter : MonoBehaviour
    {
        [SerializeField] private GameObject _colorPalletObject;

        private ColorPalletModel _colorPalletModel;

        public void Init(ColorPalletModel colorPalletModel)
        {
            _colorPalletModel = colorPalletModel;
            _colorPalletModel.DisplayColorPallet.Subscribe(_colorPalletObject.SetActive).AddTo(this);
        }
    }
}
