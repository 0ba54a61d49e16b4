/*
 * An expandable help section. Init records the background's closed height, sets the title and
 * binds the title button. Each tap rebuilds the item list from the help master data for this help
 * id and toggles three tweens that grow or shrink the background and show or hide the items.
 */
using UnityEngine;

public class HelpDataView : BaseDataView
{
    [SerializeField] private GameObject helpItemParent;
    [SerializeField] private UITable helpItemTable;

    [SerializeField] private UILabel title;
    [SerializeField] private UIWidget background;

    [SerializeField] private TweenHeight tweenHeightBackground;
    [SerializeField] private TweenScale tweenScaleHelpItemTable;
    [SerializeField] private TweenPosition tweenPositionHelpItemTable;

    [SerializeField] private ButtonComponent buttonComponent;

    private MstHelpData helpData;
    private int closedBackgroundHeight;

    public void Init(MstHelpData helpData)
    {
        this.helpData = helpData;
        // Read only once, at Init, so the background must be collapsed at that moment; the open
        // height is derived from it on every tap.
        this.closedBackgroundHeight = this.background.height;
        UtilComponent.SetLabel(this.title, helpData.title);
        this.buttonComponent.BtnInit(this.OnClickTitle);
    }

    /// <summary>+ボタンをクリックした場末に子を表示させる</summary>
    /// <param name="helpItemDict">項目名のリスト</param>
    private void CreateHelpItemList(System.Collections.Generic.IDictionary<int, MstHelpItemData> helpItemDict)
    {
        // Old item views are destroyed first, so repeated taps do not stack duplicate items.
        UtilComponent.DestroyChildren(this.helpItemParent);

        foreach (System.Collections.Generic.KeyValuePair<int, MstHelpItemData> data in helpItemDict)
        {
            MstHelpItemData mData = data.Value;
            HelpItemDataView helpItemView = PrefabBehaviour.Load<HelpItemDataView>(PREFAB_PATH.PARTS.HELP.HELP_ITEM_DATA_VIEW, this.helpItemParent.transform, mData.helpItemId.ToString());
            helpItemView.Init(data.Value);
            helpItemView.ViewWillApper();
        }
        this.helpItemTable.Reposition();
    }

    private void OnClickTitle()
    {
        System.Collections.Generic.IDictionary<int, MstHelpItemData> helpItemDict = Cache.mst.mstHelpItemDataWithKeyValue(this.helpData.helpId.ToString());
        this.CreateHelpItemList(helpItemDict);

        var size = NGUIMath.CalculateRelativeWidgetBounds(this.helpItemTable.transform);
        this.tweenHeightBackground.to = this.closedBackgroundHeight;
        // The height tween spans the open height down to the closed height; for example, a closed
        // height of 100 with items 250 units tall gives from 350 and to 100, and Toggle reverses
        // each tween so the same tap opens and closes.
        this.tweenHeightBackground.from = (int)(this.closedBackgroundHeight + size.size.y);
        this.tweenScaleHelpItemTable.Toggle();
        this.tweenPositionHelpItemTable.Toggle();
        this.tweenHeightBackground.Toggle();
    }
}
