/*
 * Shows one color swatch. The model's hex string is parsed into the sprite's tint, and the check
 * mark follows the model's CheckMark stream. A click asks the model to toggle the color change.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class ColorPresenter : MonoBehaviour
    {
        [SerializeField] private UISprite _colorTexture;
        [SerializeField] private GameObject _checkMarkObject;

        private ColorModel _colorModel;

        public void Init(ColorModel model)
        {
            _colorModel = model;

            var color = new Color();
            ColorUtility.TryParseHtmlString(model.HexColor, out color);
            _colorTexture.color = color;

            _colorModel.CheckMark.Subscribe(_checkMarkObject.SetActive).AddTo(this);
        }

        public void OnClickColor()
        {
            //カラーを適用しますか?
            _colorModel.ToggleChangeColor(true);
        }
    }
}
