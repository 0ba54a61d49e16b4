/*
 * Shows a friend like reward. args[0] is the received item. Prep sets the title and the item
 * label, then appends the item-received message.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Friend
{
    public class LikeRewardDialog : BaseDialogController
    {
        [Space] [SerializeField] private ItemInfoDataView _itemInfoDataView = default;
        
        [SerializeField] private UILabel _message = default;

        private ItemApiData itemApiData;
        
        public override string Path { get { return "Prefabs/Dialog/Hall/LikeRewardDialog"; } }

        public override DialogController SetData(params object[] args)
        {
            itemApiData = this.GetArgs<ItemApiData>(0, args);
            return this;
        }

        protected override void ViewActionPrep()
        {
            UtilComponent.SetLabel(lblTitle, MST_MESSAGE.HALL.HALL_FRIEND_REWARD_TITLE);

            _itemInfoDataView.SetItemLabel(itemApiData);

            // Appended with +=, so any text the label already holds stays in front of the message.
            _message.text += MST_MESSAGE.HALL.HALL_GET_ITEM;
            
            ViewPreped();
        }
    }
}
