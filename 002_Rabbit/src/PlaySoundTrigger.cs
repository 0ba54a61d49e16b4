/*
 * Plays the configured sound effect when this object receives OnPress, OnClick or OnLongPress UI
 * messages. Nothing plays while the component is disabled or when the id is None.
 */
using UnityEngine;


public class PlaySoundTrigger : MonoBehaviour
{
    public APP_DEFINE.SE_ID onPressId;
    public APP_DEFINE.SE_ID onClickId;
    public APP_DEFINE.SE_ID onLongPressId;

    /// <summary>
    ///     パーツ初期化処理
    /// </summary>
    private void Start()
    {
    }

    //============================= ＵＩイベント ==============================//


    /// <summary>
    ///     ボタンを押し下げたときにＳＥを再生する
    /// </summary>
    private void OnPress(bool press)
    {
        if (!enabled) return;

        // Only the press-down edge plays a sound; release arrives as false and is ignored.
        if (press)
        {
            InvokeSoundTrigger(onPressId);
        }
    }

    /// <summary>
    ///     ボタンをクリックした時にＳＥを再生する
    /// </summary>
    private void OnClick()
    {
        if (!enabled) return;


        InvokeSoundTrigger(onClickId);
    }

    /// <summary>
    ///     ボタンを長押しした時にＳＥを再生する
    /// </summary>
    private void OnLongPress()
    {
        if (!enabled) return;

        InvokeSoundTrigger(onLongPressId);
    }

    private void InvokeSoundTrigger(APP_DEFINE.SE_ID id)
    {
        if (!enabled) return;
        // None lets any of the three events stay silent.
        if (id == APP_DEFINE.SE_ID.None) return;

        AppMgrs.audio.PlaySe(id);
    }
}
