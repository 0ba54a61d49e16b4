/*
 * Confirms exchanging a hall ornament. SetData takes the SellItem and a RareIconPool. Appear sets
 * the title and count and builds an item icon using the pool. Decide passes the same SellItem to
 * the decide action and hides the dialog.
 */
using Rabbit.Helper.Hall.Ornament;
using Rabbit.Model.Hall.Ornament;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Ornament
{
    public class HallOrnamentRarityCheckDialogController : BaseDialogController
    {
        [Space] [SerializeField] private Transform _trItemRoot = default;
        [SerializeField] private AvatarItemIconGenerator _itemGenerator = default;
        [SerializeField] private UILabel _lblCount = default;
        
        private SellItem userItemData;
        private RareIconPool rareIconPool;

        public override string Path { get { return "Prefabs/Dialog/Hall/HallOrnamentRarityCheckDialog"; } }

        public override DialogController SetData(params object[] args)
        {
            userItemData = this.GetArgs<SellItem>(0, args);
            rareIconPool = this.GetArgs<RareIconPool>(1, args);
            return this;
        }

        protected override void ViewActionWillApper()
        {
            lblTitle.SetLabel(MST_MESSAGE.HALL.ORNAMENT_VERIFY_EXCHANGE);
            // The count is shown as ×N; for example, SellCount 3 gives ×3.
            _lblCount.SetLabel(string.Format("×{0}", userItemData.SellCount));

            // A new icon is generated on each call, parented under _trItemRoot with unit scale,
            // and placed at local position Vector3.one rather than the origin.
            Transform trItem = _itemGenerator.Generate(new AvatarItemIconModel(userItemData.UserItemData), rareIconPool);
            trItem.SetParent(_trItemRoot);
            trItem.localScale = Vector3.one;
            trItem.localPosition = Vector3.one;

            base.ViewActionWillApper();
        }
        
        public override void OnDecideButton()
        {
            // Ignored while not showing; otherwise the dialog hides even when no decide action is
            // set.
            if(!IsShowing) { return; }

            if (decideAction != null)
            {
                decideAction(userItemData);
            }
            Hide();
        }
    }
}
