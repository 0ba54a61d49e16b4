/*
 * Sets up and handles a character-detail button whose phone or TV icon depends on the character's
 * scenario type. Init must run first: it stores the tap callback, clears Process and picks the
 * front and back sprites, and UR-or-higher rarity selects a UR front. OnTapChatButton then turns
 * off the switch collider, drives the icon animator and runs the stored callback.
 */
using System;
using UnityEngine;

public class CharaDetailChatButton : ContentsBehaviour
{
    #region -- Process --
    internal bool Process { get; set; }
    #endregion -- Process --

    /// <summary>
    /// チャットアイコン
    /// </summary>
    public Animator animatorChatIcon;

    public GameObject SwitchObjectRoot;

    public BoxCollider SwitchBoxCollider;

    public UISprite spPhoneFront;

    public UISprite spPhoneBack;

    public GameObject overURNew;

    public GameObject chatIconRoot;

    private Action callBack;

    public bool isDetail = true;

    public void Init(Action callBack, MstCharaData mstCharaData)
    {
        // Cleared here so that a later tap is accepted, because OnTapChatButton ignores taps while
        // Process is true.
        Process = false;
        this.callBack = callBack;

        string frontSpriteName = string.Empty;
        string backSpriteName = string.Empty;

        switch (mstCharaData.mstCharaStyle.scenarioType)
        {
            case APP_DEFINE.CARD.SCENARIO_TYPE.CHAT:
                // Only the chat type tilts the icon root -20 degrees around Z; the other types
                // leave the rotation unchanged.
                chatIconRoot.transform.localEulerAngles = new Vector3(0, 0, -20);
                backSpriteName = "lime_phone_back";

                if (mstCharaData.isRarityOverUR)
                {
                    frontSpriteName = "UR_lime_phone_front";
                }
                else
                {
                    frontSpriteName = "lime_phone_front";
                }
                break;
            case APP_DEFINE.CARD.SCENARIO_TYPE.CHARA_STORY:
                backSpriteName = "tv_back";

                if (mstCharaData.isRarityOverUR)
                {
                    frontSpriteName = "UR_tv_front";
                }
                else
                {
                    frontSpriteName = "tv_front";
                }
                break;
            // BOTH and unknown types keep both sprite names empty, and those empty names are still
            // passed to SetSprite below.
            case APP_DEFINE.CARD.SCENARIO_TYPE.BOTH:
                break;
            default:
                break;
        }
        UtilComponent.SetSprite(spPhoneFront, frontSpriteName);
        UtilComponent.SetSprite(spPhoneBack, backSpriteName);
    }

    public void OnTapChatButton()
    {
        if (Process)
        {
            return;
        }
        else
        {
            // The collider is turned off before the callback runs, so this collider receives no
            // further taps until something turns it back on.
            UtilComponent.SetBoxCollider(SwitchBoxCollider, false);
        }

        if (animatorChatIcon != null)
        {
            // The showEpisode animator flag mirrors isDetail, which defaults to true.
            animatorChatIcon.SetBool("showEpisode", isDetail);
        }

        if (callBack != null)
        {
            callBack();
        }
    }


}
