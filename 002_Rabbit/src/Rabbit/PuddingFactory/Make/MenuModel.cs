/*
 * Handles menu actions that reach into other pudding models: switching full screen and resetting
 * the pudding.
 */
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class MenuModel
    {
        private readonly PuddingModel _puddingModel;

        private readonly Subject<bool> _displayUI = new Subject<bool>();

        private readonly CategoryListModel _categoryListModel;
        
        public MenuModel(PuddingModel puddingModel, CategoryListModel categoryListModel)
        {
            _puddingModel = puddingModel;
            _categoryListModel = categoryListModel;
        }

        public IObservable<bool> DisplayUIAsObservable => _displayUI;

        public void SetFullScreen(bool isFullScreen)
        {
            // The UI is shown only when not in full screen, and the category list is closed in
            // both cases.
            _displayUI.OnNext(!isFullScreen);
            _categoryListModel.SetOpened(false);
        }

        public void ResetPudding()
        {
            _puddingModel.ResetPudding();
            // Re-emits the current category id so category listeners refresh after the reset.
            _categoryListModel.ForceCategoryChange();
        }
    }
}
