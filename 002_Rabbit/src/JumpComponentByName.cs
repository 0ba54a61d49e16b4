/*
 * Button that builds page and panel display options at runtime from type names and parameter
 * strings set in the inspector, then hands them to the scene manager.
 */
using UnityEngine;

/// <summary>
/// ジャンプボタンコンポーネント
/// </summary>
public class JumpComponentByName : ButtonComponent
{
    [SerializeField] string pageOptionClassName;
    [SerializeField] string pageParam;

    [SerializeField] string panelOptionClassName;
    [SerializeField] string panelParam;
    [SerializeField] bool isFade = true;

    public override void Done()
    {
        if (AppMgrs.scene.isProcess)
        {
            return;
        }

        PageDisplayOption pageOpt = null;
        PanelDisplayOption panelOpt = null;

        if (string.IsNullOrEmpty(pageOptionClassName) == false)
        {
            // The named type is created with the converted parameter as its only constructor
            // argument, so it needs such a constructor and must derive from PageDisplayOption for
            // the cast to succeed.
            pageOpt = (PageDisplayOption)System.Activator.CreateInstance(
                Syrobex.SystemUtility.GetType(pageOptionClassName, false),
                AppDataUtil.ConvertToAppData(pageParam));
        }

        if (string.IsNullOrEmpty(panelOptionClassName) == false)
        {
            panelOpt = (PanelDisplayOption)System.Activator.CreateInstance(
                 Syrobex.SystemUtility.GetType(panelOptionClassName, false),
                 AppDataUtil.ConvertToAppData(panelParam));
        }

        // Empty class names leave both options null, and then no sound plays and no transition
        // starts.
        if (pageOpt == null && panelOpt == null)
        {
            return;
        }

        AppMgrs.audio.PlaySe(seId);
        AppMgrs.scene.Next(pageOpt, panelOpt, isFade);
    }
}
