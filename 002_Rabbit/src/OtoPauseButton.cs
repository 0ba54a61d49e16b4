/*
 * Pauses the game when clicked, or when Escape is released outside tuning mode, and plays a sound
 * only when the pause call reports success.
 */
using UnityEngine;

/// <summary>
/// OtoGame.unity の POSE ボタン.
/// </summary>
public class OtoPauseButton : MonoBehaviour
{
    public APP_DEFINE.SE_ID seId;

    private void Update()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape) &&
            !OtoGameRunner.Instance.Game.isTuningMode
        )
        {
            this.OnClick();
        }
    }

    /// <summary>
    /// ボタンが押された時の処理（ボタンのリスナー関数）
    /// </summary>
    private void OnClick()
    {
        // If Pause returns false, no pause happened and no sound plays.
        if (OtoGameRunner.Instance.Pause(false))
        {
            AppMgrs.audio.PlaySe(this.seId, null);
        }
    }
}
