/*
 * Manages a palette of ColorModel entries, remembers the last chosen hex color and emits each new
 * choice on SelectedColorAsObservable, and decides when the palette is shown. Visibility follows
 * PuddingItemListModel: selecting an item shows the palette only if its master data allows color
 * change, and selecting the main pudding always shows it. Choosing a new color unchecks the entry
 * of the previously remembered one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class ColorPalletModel
    {
        private string _previousSelectedHexColor = null;

        private readonly Subject<string> _selectedColorSubject = new Subject<string>();
        private readonly ReactiveProperty<bool> _displayColorPallet = new ReactiveProperty<bool>();

        private readonly CompositeDisposable _disposable = new CompositeDisposable();

        public ColorPalletModel(PuddingItemListModel model, CategoryListModel categoryListModel)
        {
            ColorModelList = new List<ColorModel>();

            // Starts as white, so when "#FFFFFF" is in the list, choosing it first emits nothing.
            // Comparisons are exact and case-sensitive.
            _previousSelectedHexColor = "#FFFFFF";
            
            model.OnSelectItemSubjectAsObservable.Subscribe(puddingParts =>
            {
                var selectedItem = Cache.mst.PuddingFactoryItem[puddingParts.ItemId];
                var displayColorPallet = selectedItem.ChangeColor;

                _displayColorPallet.SetValueAndForceNotify(displayColorPallet);
            }).AddTo(_disposable);

            model.OnSelectMainPuddingSubjectAsObservable.Subscribe(_ =>
            {
                _displayColorPallet.SetValueAndForceNotify(true);
            }).AddTo(_disposable);
        }

        /// <summary>
        /// カラーのモデルのリスト
        /// </summary>
        public List<ColorModel> ColorModelList { get; private set; }
        
        public IObservable<string> SelectedColorAsObservable => _selectedColorSubject;
        
        public IReadOnlyReactiveProperty<bool> DisplayColorPallet => _displayColorPallet;

        /// <summary>
        /// Adds to ColorModelList rather than replacing it. When an entry becomes checked with a
        /// color other than the remembered one, the remembered entry is unchecked (which emits
        /// nothing), and the new color is remembered and emitted. Example: with #FFFFFF remembered,
        /// checking #FF0000 unchecks #FFFFFF and emits #FF0000, and checking #FF0000 again emits
        /// nothing.
        /// </summary>
        public void InitColors(List<string> hexColorList)
        {
            foreach (var hexColor in hexColorList)
            {
                var model = new ColorModel(hexColor);

                model.OnChangeColorAsObservable.Subscribe(color =>
                {
                    if (_previousSelectedHexColor != color)
                    {
                        if (ColorModelList.Any(e => _previousSelectedHexColor == e.HexColor))
                        {
                            ColorModelList.First(e => _previousSelectedHexColor == e.HexColor).ToggleChangeColor(false);
                        }

                        _previousSelectedHexColor = color;
                        _selectedColorSubject.OnNext(color);
                    }
                }).AddTo(_disposable);

                ColorModelList.Add(model);
            }
        }

        /// <summary>
        /// Sets the check mark directly instead of calling ToggleChangeColor, so
        /// SelectedColorAsObservable does not fire. A color missing from the list is still
        /// remembered, but no entry is checked.
        /// </summary>
        public void ForceChangeColor(string hexColor)
        {
            if (ColorModelList.Any(e => _previousSelectedHexColor == e.HexColor))
            {
                ColorModelList.First(e => _previousSelectedHexColor == e.HexColor).ToggleChangeColor(false);
            }

            _previousSelectedHexColor = hexColor;
            
            if (ColorModelList.Any(e => hexColor == e.HexColor))
            {
                ColorModelList.First(e => hexColor == e.HexColor).CheckMark.SetValueAndForceNotify(true);
            }
        }
        
        public void ForceColorPalletActivate(bool isActive)
        {
            _displayColorPallet.SetValueAndForceNotify(isActive);
        }

        public void Unsubscribe()
        {
            _disposable.Clear();
            _disposable.Dispose();
        }
    }
}
