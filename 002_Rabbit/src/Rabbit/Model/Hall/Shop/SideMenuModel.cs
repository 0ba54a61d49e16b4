/*
 * Connects the shop side menu to the shared sort and input-guard models. Category changes go to
 * SortModel, and the guard flag is raised while a menu animation plays and lowered when it ends.
 * To write the flag, the guard's Guard is cast to ReactiveProperty<bool>.
 */
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
    public class SideMenuModel
    {
        private readonly InputGuardModel _inputGuardModel;
        private readonly SortModel _sortModel;

        /// <summary>
        /// Holds a sound effect id, exposed writable through ToggleSe.
        /// </summary>
        private readonly ReactiveProperty<APP_DEFINE.SE_ID> _toggleSe = new ReactiveProperty<APP_DEFINE.SE_ID>();

        public SideMenuModel(InputGuardModel inputGuardModel, SortModel sortModel)
        {
            _inputGuardModel = inputGuardModel;
            _sortModel = sortModel;
        }

        public CATEGORY Category => _sortModel.Category_.Value;
        public IReactiveProperty<APP_DEFINE.SE_ID> ToggleSe => _toggleSe;

        public void ChangeCategory(CATEGORY category)
        {
            _sortModel.ChangeCategory(category);
        }

        /// <summary>
        /// Pair every call with OnAnimationEnd; if no end call follows, the shared guard stays
        /// raised.
        /// </summary>
        public void OnAnimationStart()
        {
            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = true;
        }

        public void OnAnimationEnd()
        {
            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = false;
        }
    }
}
