/*
 * Shows one help item title as a button; a tap opens a dialog chosen by the item's modal type.
 */
using UnityEngine;

public class HelpItemDataView : BaseDataView
{
    [SerializeField] private UILabel title;
    [SerializeField] private ButtonComponent buttonComponent;
    private MstHelpItemData helpItemData;

    public void Init(MstHelpItemData helpItemData)
    {
        this.helpItemData = helpItemData;
        // The click handler reads helpItemData, which is set just before the button is bound.
        this.buttonComponent.BtnInit(this.OnClickHelpItem);
        UtilComponent.SetLabel(this.title, helpItemData.title);
    }

    private void OnClickHelpItem()
    {
        // Type 1 shows the item's title and text in a medium one-button dialog, type 2 passes the
        // image URL to an image dialog, and type 3 or any other value opens nothing.
        switch (this.helpItemData.modalType)
        {
            case 1:
                {
                    DialogManager.Show<ButtonStandardDialogController>()
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                        .SetSize(DialogController.Size.MEDIUM)
                        .SetTitle(this.helpItemData.title)
                        .SetMessage(this.helpItemData.text)
                        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
                }
                break;

            case 2:
                {
                    DialogManager.Show<ImageDialogController>()
                        .SetData(new object[] { this.helpItemData.imageUrl });
                }
                break;

            case 3:
                {
                }
                break;
        }
    }
}
