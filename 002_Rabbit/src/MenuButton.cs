/*
 * Sets the button's label from menuNameDic using menuType, which must be a key there, and binds
 * the action to the button that is passed in for clicks.
 */
using UnityEngine;

public class MenuButton : ContentsBehaviour
{
  public APP_DEFINE.MENU.MENU_TYPE menuType;
  public ButtonComponent buttonComponent;
  [SerializeField]
  private UILabel lblButtonName;

  public void Init(ButtonComponent btn, System.Action action)
  {
    UtilComponent.SetLabel(this.lblButtonName, APP_DEFINE.MENU.menuNameDic[this.menuType]);
    btn.BtnInit(action, ButtonComponent.Trigger.OnClick);
  }
}
