/*
 * Describes one side-menu tab of the shop: the category it stands for, set in the inspector, and
 * the widget and label that show it. SetCategoryLabel puts the matching tab text on the label.
 * Awake fills in the widget from the same GameObject when none was assigned.
 */
using Rabbit.Model.Hall;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class SideMenuItem : MonoBehaviour
    {
        [SerializeField]
        CATEGORY _category;

        [SerializeField]
        UIWidget _widget;

        [SerializeField]
        UILabel _lblCategory;

        public CATEGORY Category { get { return _category; } }
        public UIWidget Widget { get { return _widget; } }

        public void SetCategoryLabel(){
            // Idol shows the costume tab text; any category not listed leaves the label text
            // unchanged.
            switch(_category){
                case CATEGORY.Background : _lblCategory.text = MST_MESSAGE.HALL.TAB_BACKGROUND;
                break;
                case CATEGORY.Effect :_lblCategory.text = MST_MESSAGE.HALL.TAB_EFFECT;
                break;
                case CATEGORY.Frame : _lblCategory.text = MST_MESSAGE.HALL.TAB_FRAME;
                break;
                case CATEGORY.Idol : _lblCategory.text = MST_MESSAGE.HALL.TAB_COSTUME;
                break;
                case CATEGORY.StageItem : _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEITEM;
                break;
                case CATEGORY.StageRoof : _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEROOF;
                break;
                case CATEGORY.StageSticker : _lblCategory.text = MST_MESSAGE.HALL.TAB_STICKER;
                break;
                case CATEGORY.StageWall : _lblCategory.text = MST_MESSAGE.HALL.TAB_STAGEWALL;
                break;
                case CATEGORY.Recommend : _lblCategory.text = MST_MESSAGE.HALL.TAB_RECOMMEND;
                break;
            }
        }
        void Awake()
        {
            // Awake runs before any Start, so the fallback UIWidget from this GameObject is in
            // place before callers read Widget, as long as such a component exists.
            if (_widget == null)
            {
                _widget = GetComponent<UIWidget>();
            }
        }
    }
}
