/*
 * Static handlers for scene commands that act on the whole screen: the balloon display mode, BGM
 * changes and the background change. Each handler reads its settings from
 * cmdInfo.currentMstScene.parameterData, so AdvCmdManager.Run must have refreshed that scene
 * first.
 */
using UnityEngine;
using MiniJSON;

public class AdvCmdWhole
{
    /// <summary>
    /// メッセージ吹き出しの表示状態を制御するコマンド
    /// </summary>
    /// <remarks>
    /// (AdvScene.xmlではcommandノードにfullと記載)
    /// 区間の中で配置され、表示状態を切り替えるコマンド
    /// メッセージボックスの表示切替えではなく、吹き出しの表示切替え
    /// </remarks>
    public static void DisplayModeFull(CommandInfo cmdInfo)
    {
        AdvUiComponent adventureUi = cmdInfo.adventureUi;
        if (cmdInfo.currentMstScene.parameterData.ContainsKey("mode"))
        {
            // Mode 0 shows the balloon, 1 hides it and 2 reserves its state; any other value, or a
            // missing "mode" key, changes nothing, and this handler never touches isDoing.
            var mode = (int)cmdInfo.currentMstScene.parameterData["mode"];

            switch (mode)
            {
                case 0: // 吹き出し表示
                    adventureUi.SetMessageEnabled(true);
                    break;
                case 1: // 吹き出し非表示
                    adventureUi.SetMessageEnabled(false);
                    break;
                case 2: // 吹き出し継続（指定なし）
                    adventureUi.ReserveMessageEnabled();
                    break;
            }
        }
    }

    /// <summary>
    /// シーンプレイヤーのカットイン中にBGMを再生する
    /// </summary>
    public static void ChecngeBGM(CommandInfo cmdInfo)
    {
        cmdInfo.isDoing = true;
        // Defaults to BGM 300 and mode 1 when the parameters are absent.
        var bgmID = 300;
        if (cmdInfo.currentMstScene.parameterData.ContainsKey("bgmId"))
        {
            bgmID = (int)cmdInfo.currentMstScene.parameterData["bgmId"];
        }

        var mode = 1;
        if (cmdInfo.currentMstScene.parameterData.ContainsKey("mode"))
        {
            mode = (int)cmdInfo.currentMstScene.parameterData["mode"];
        }

        // Mode 1 restarts the BGM at once; 2 fades out over 0.5s, then restarts and fades in over
        // 1s; 3 stops it; 4 fades out over 0.5s, then stops.
        switch (mode)
        {
            case 1:
                AppMgrs.audio.StopBgm();
                AppMgrs.audio.PlayBgm(bgmID);
                break;
            case 2:
                AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).FadeOut(0.5f, 0, () =>
                {
                    AppMgrs.audio.StopBgm();
                    AppMgrs.audio.PlayBgm(bgmID);
                    AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).FadeIn(1f);
                });
                break;
            case 3:
                AppMgrs.audio.StopBgm();
                break;
            case 4:
                AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).FadeOut(0.5f, 0, () =>
                {
                    AppMgrs.audio.StopBgm();
                });
                break;
            default:
                // An unknown mode releases the sequence without touching audio.
                cmdInfo.isDoing = false;
                return;
        }

        // isDoing is cleared as soon as a fade starts, so the sequence does not wait for the fade
        // callbacks.
        cmdInfo.isDoing = false;
    }

    /// <summary>
    /// 背景の更新を行う
    /// mstから取得しデータの更新を行う
    /// </summary>
    public static void ChengeBackground(CommandInfo cmdInfo, Animator bgAnimator)
    {
        // Unused assets are released before the background animation is triggered.
        Resources.UnloadUnusedAssets();
        // Neither flag is cleared here; the change continues from the "SetNewBg" trigger on the
        // given animator.
        cmdInfo.isChengeBg = true;
        cmdInfo.isDoing = true;
        bgAnimator.SetTrigger("SetNewBg");
    }
}
