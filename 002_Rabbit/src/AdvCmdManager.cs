/*
 * Dispatches the current scene's command to the static handlers in AdvCmdWhole, AdvCmdChara and
 * AdvCmdSpecialEffect. Init must run first, because it builds the shared CommandInfo that carries
 * the info manager, UI and menu references. That CommandInfo also holds the flags (isDoing,
 * isSDPlay and others) that the handlers set. Run copies the info manager's current scene into it
 * and switches on the scene's command name, passing the serialized menu parent, SD parent and
 * movie hide list to the handlers that need them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvCmdManager : ContentsBehaviour
{
    // MovieViewで消すやつのリスト
    public List<GameObject> objCmdMovieHideList;
    /// <summary>
    /// Shared state handed to every handler; Init replaces it with a new instance each time it is
    /// called.
    /// </summary>
    public CommandInfo cmdInfo;
    public Transform trUpperMenu;
    public Transform trSdParent;

    /// <summary>
    /// Tap callback stored by Init and forwarded only to the SD viewer.
    /// </summary>
    private System.Action OnTapAction;

    public void Init(AdvInfoManeger advInfoMgr, AdvUiComponent adventureUi, AdvMenuButtonComponent advMenuBtn, System.Action onTap)
    {
        cmdInfo = new CommandInfo(advInfoMgr, adventureUi, advMenuBtn);

        OnTapAction = onTap;
    }

    public void Run()
    {
        // Handlers read the scene from cmdInfo, so it must be refreshed before the switch.
        cmdInfo.currentMstScene = cmdInfo.advInfoMgr.currentMstScene;

        var cmdName = cmdInfo.currentMstScene.commandName;

        // A scene without a command returns without touching isDoing.
        if (string.IsNullOrEmpty(cmdName))
        {
            return;
        }

        // Commandごとに処理をかける
        switch (cmdName)
        {
            case "full":
                AdvCmdWhole.DisplayModeFull(cmdInfo);
                break;
            case "bgm":
                AdvCmdWhole.ChecngeBGM(cmdInfo);
                break;
            case "background":
                // The background change is driven by this object's own Animator.
                AdvCmdWhole.ChengeBackground(cmdInfo, GetComponent<Animator>());
                break;
            case "multple_display":
                AdvCmdChara.MultpleDisplayChara(cmdInfo);
                break;
            case "move":
                AdvCmdChara.MoveCharaPos(cmdInfo);
                break;
            case "hide":
                AdvCmdChara.HideChara(cmdInfo);
                break;
            case "shadow":
                AdvCmdChara.SetShadow(cmdInfo);
                break;
            case "color_filter":
                AdvCmdChara.SetColorFilter(cmdInfo);
                break;
            case "layer":
                AdvCmdChara.SetLayer(cmdInfo);
                break;
            case "face_stop":
                AdvCmdChara.StopCharaFaceAnimation(cmdInfo);
                break;
            case "ending":
                AdvCmdSpecialEffect.CreateEndingView(cmdInfo, trUpperMenu);
                break;
            case "movie":
                AdvCmdSpecialEffect.CreateMovieView(cmdInfo, trUpperMenu, objCmdMovieHideList);
                break;
            case "sd":
                // A second SD view is not started while one is playing; CreateSDView is what sets
                // isSDPlay.
                if (cmdInfo.isSDPlay == false)
                {
                    AdvCmdSpecialEffect.CreateSDView(cmdInfo, trSdParent, cmdInfo.adventureUi.bgImageView.texture.mainTexture, OnTapAction);
                }
                break;
            default:
                // An unknown name only clears isDoing, so the sequence is not left waiting on it.
                ErrorCommandRun(cmdName);
                break;
        }
    }

    public void Stop()
    {
    }

    private void ErrorCommandRun(string cmdName)
    {
        cmdInfo.isDoing = false;
    }
}
