/*
 * Immutable data for one treasure-list entry: the master item, whether the user owns it, and
 * whether it is marked new.
 */
namespace Rabbit.MofuGame.Treasure.Model
{
    public class ItemModel
    {
        public ItemModel(MstEventMofuItem eventMofuItem, bool has, bool isNew)
        {
            EventMofuItem = eventMofuItem;
            Has = has;
            IsNew = isNew;
        }

        public MstEventMofuItem EventMofuItem { get; private set; }
        public bool IsNew { get; private set; }
        public bool Has { get; private set; }
    }   
}
