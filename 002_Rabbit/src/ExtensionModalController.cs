/// <summary>
/// Fills four labels in Start. The button gets the fixed increment caption, and the others take the
/// strings stored under "chara", "extension" and "extensionCount" in the display option.
/// </summary>
public class ExtensionModalController : ModalController
{
    public UILabel charaText;
    public UILabel parchesText;
    public UILabel btnText;
    public UILabel extensionCountText;

    public void Start()
    {
        UtilComponent.SetLabel(btnText, MESSAGE_DEFINE.BUTTON.INCREMENT);
        UtilComponent.SetLabel(charaText, (string)modalDispOpt.option["chara"]);
        UtilComponent.SetLabel(parchesText, (string)modalDispOpt.option["extension"]);
        UtilComponent.SetLabel(extensionCountText, (string)modalDispOpt.option["extensionCount"]);
    }
}
