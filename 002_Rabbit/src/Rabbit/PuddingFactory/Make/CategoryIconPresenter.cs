/*
 * Passes a click on a category icon to its model through NotifySelected; Init must run first to
 * store that model.
 */
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class CategoryIconPresenter : MonoBehaviour
    {
        private CategoryIconModel _categoryIconModel;

        public void Init(CategoryIconModel model)
        {
            _categoryIconModel = model;
        }

        public void OnClickCategoryIcon()
        {
            _categoryIconModel.NotifySelected();
        }
    }
}
