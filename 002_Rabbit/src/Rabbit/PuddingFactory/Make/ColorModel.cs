/*
 * Represents one palette color: a check mark state plus a stream that announces the color's hex
 * string whenever it becomes checked.
 */
using System;
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class ColorModel
    {
        private readonly ReactiveProperty<bool> _checkMark = new ReactiveProperty<bool>();
        private readonly Subject<string> _changeColorSubject = new Subject<string>();

        public ColorModel(string hexColor)
        {
            HexColor = hexColor;
        }

        public ReactiveProperty<bool> CheckMark
        {
            get { return _checkMark; }
        }

        public IObservable<string> OnChangeColorAsObservable
        {
            get { return _changeColorSubject; }
        }

        public string HexColor { get; private set; }

        public void ToggleChangeColor(bool isSelected)
        {
            // Force notify makes the view redraw the check mark even when the value is unchanged.
            // Unchecking only updates the mark and emits nothing.
            _checkMark.SetValueAndForceNotify(isSelected);
            
            if (_checkMark.Value)
            {
                _changeColorSubject.OnNext(HexColor);
            }
        }
    }
}
