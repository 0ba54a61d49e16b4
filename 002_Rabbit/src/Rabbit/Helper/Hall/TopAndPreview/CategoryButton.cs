/*
 * Holds one hall category tab's serialized settings and updates its label text and NEW badge.
 * SetCategoryLabel maps the serialized category to a message constant, and RootWidget and Category
 * expose the widget and category to callers.
 */
using Rabbit.Model.Hall;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// カテゴリーボタンのヘルパーです
    /// </summary>
    public class CategoryButton : MonoBehaviour
    {
        /// <summary> カテゴリボタンのUIWidget </summary>
        [SerializeField]
        private UIWidget _rootWidget = null;
        /// <summary> NEW表示のオブジェクト </summary>
        [SerializeField]
        private GameObject _newIcon = null;
        /// <summary> カテゴリー </summary>
        [SerializeField]
        private CATEGORY _category = default(CATEGORY);
        /// <summary> カテゴリーボタンのラベル </summary>
        [SerializeField]
        private UILabel _lblCategory = null;

        /// <summary>
        /// Read-only views of the serialized fields; the category is set in the inspector and
        /// nothing here changes it at run time.
        /// </summary>
        public UIWidget RootWidget { get { return _rootWidget; } }
        public CATEGORY Category { get { return _category; } }

        /// <summary>
        /// NEW表示の有無をセットします
        /// </summary>
        /// <param name="active">有無</param>
        public void SetActiveNewIcon(bool active)
        {
            // _newIcon is already a GameObject, so .gameObject refers to that same object.
            _newIcon.gameObject.SetActive(active);
        }

        /// <summary>
        /// カテゴリラベルをセットします
        /// </summary>
        public void SetCategoryLabel()
        {
            // A category without a case here leaves the label text unchanged; calling again simply
            // rewrites the same text.
            switch (_category)
            {
                case CATEGORY.Background:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_BACKGROUND;
                    break;
                case CATEGORY.Effect:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_EFFECT;
                    break;
                case CATEGORY.Frame:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_FRAME;
                    break;
                case CATEGORY.Idol:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_IDOL;
                    break;
                case CATEGORY.StageItem:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEITEM;
                    break;
                case CATEGORY.StageRoof:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEROOF;
                    break;
                case CATEGORY.StageSticker:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_STICKER;
                    break;
                case CATEGORY.StageWall:
                    _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEWALL;
                    break;
            }
        }
    }
}
