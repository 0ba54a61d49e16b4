/*
 * Draws the assembled pudding as a stack of part textures driven by the model's
 * PuddingPartsDictionary. An added entry loads the part image and tints it, a removed entry clears
 * that slot, and a reset clears every slot. SelectedColor recolors the slot of the selected item.
 * Keys and depths start at 1, while the texture list starts at 0.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class PuddingPresenter : MonoBehaviour
    {
        [SerializeField] private List<GameImageView> _partsTextureList;

        private PuddingModel _puddingModel;

        public void Init(PuddingModel puddingModel)
        {
            _puddingModel = puddingModel;

            _puddingModel.PuddingPartsDictionary.ObserveAdd().
                Subscribe(e =>
                {
                    var ImageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], e.Value.ItemId);
                    // Key 1 maps to _partsTextureList[0]. A key of 0, or a key greater than the
                    // list count, would throw an ArgumentOutOfRangeException.
                    _partsTextureList[e.Key - 1].LoadImageName(ImageName, false);
                    SetPuddingColor(e.Key - 1, e.Value.HexColor);
                })
                .AddTo(this);
            
            _puddingModel.PuddingPartsDictionary.ObserveRemove().Subscribe(e =>
            {
                _partsTextureList[e.Key - 1].DestoryTexture();
                _partsTextureList[e.Key - 1].texture.MarkAsChanged();
            }).AddTo(this);

            _puddingModel.PuddingPartsDictionary.ObserveReset().Subscribe(e =>
            {
                foreach (var t in _partsTextureList)
                {
                    t.DestoryTexture();
                    t.texture.MarkAsChanged();
                }
            }).AddTo(this);

            _puddingModel.SelectedColor.Subscribe(e =>
            {
                var depth = _puddingModel.SelectedItemDepth;
                // A depth of 0 or less skips the recolor, since depth 1 is the first slot.
                if (depth > 0)
                {
                    _partsTextureList[depth- 1].texture.color = e;
                }
            }).AddTo(this);
        }

        private void SetPuddingColor(int depth, string hexcolor)
        {
            var color = new Color();
            ColorUtility.TryParseHtmlString(hexcolor, out color);
            _partsTextureList[depth].texture.color = color;
        }
    }
}
