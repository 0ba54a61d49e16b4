using UnityEngine;

/// <summary>
/// ボタンのトリガークラス.
/// </summary>
public class TrackUserEventTrigger : MonoBehaviour
{
    /// <summary> ボタンの名前 </summary>
    [SerializeField]
    private APP_DEFINE.TRACK_BUTTON_NAME buttonName;

    private void Start()
    {
    }

    /// <summary>
    /// ボタン押下時の処理
    /// </summary>
    void OnClick()
    {
        // Clicks are counted only while this component is enabled.
        if (enabled) {
            TrackUserEvent.TrackOnClickEventByPage(buttonName);
        }
    }
}
