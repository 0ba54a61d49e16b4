/*
 * Holds a character profile id, whether the user owns it, and its icon texture. Selection is
 * exposed as an observable: NotifySelected pushes this icon's profile id to the subscribers of
 * OnSelected.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
    public class IdolIconModel : IIdolIconModel
    {
        private readonly int _charaProfileId;
        public int CharaProfileId
        {
            get { return _charaProfileId; }
        }

        private readonly bool _own;
        public bool IsOwn
        {
            get { return _own; }
        }

        private readonly Texture2D _texture;
        public Texture2D Texture
        {
            get { return _texture; }
        }
        
        private readonly Subject<int> _selectSubject = new Subject<int>();

        public IObservable<int> OnSelected
        {
            get { return _selectSubject; }
        }

        public IdolIconModel(int charaProfileId, bool own, Texture2D texture)
        {
            _charaProfileId = charaProfileId;
            _own = own;
            _texture = texture;
        }

        public void NotifySelected()
        {
            // The emitted value is this icon's own id, so one handler subscribed to many icons can
            // tell which one was chosen.
            _selectSubject.OnNext(_charaProfileId);
        }
    }
}
