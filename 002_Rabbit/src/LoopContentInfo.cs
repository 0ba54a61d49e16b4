/*
 * Wraps a content GameObject with an optional BannerPosition and click callback. The isActive
 * setter mirrors the flag onto the banner when one is set, the parent setter moves or hides the
 * content, and ClickEvent runs the callback if one was given.
 */
using System;
using UnityEngine;

/// <summary>
/// ループするコンテンツを管理するためのインフォ
/// </summary>
public class LoopContentInfo
{
    public GameObject contentObj;
    protected BannerPosition bannerPosition;
    private bool _isAcrive;
    private bool isFirst = true;
    protected Action clickEventCb;

    public LoopContentInfo (GameObject content, Action clickEventCb = null)
    {
        this.contentObj = content;
        this.clickEventCb = clickEventCb;
    }

    public bool isActive {
        set {
            // The first assignment always goes through, even when false, so a banner present at
            // that point gets an initial state; later equal values are ignored.
            if (!isFirst) {
                if (_isAcrive == value) {
                    return;
                }
            }
            isFirst = false;

            if (bannerPosition != null) {
                bannerPosition.isActive = value;
            }

            _isAcrive = value;
        }
        get {
            return _isAcrive;
        }
    }

    public GameObject parent {
        set {
            if (value == null) {
                // Null hides the content by zero scale and leaves it under its current parent.
                contentObj.transform.localScale = Vector3.zero;
            } else {
                contentObj.transform.localScale = Vector3.one;
                contentObj.transform.parent = value.transform;
                // Local position and rotation are reset after reparenting so the content sits at
                // the new parent's origin.
                contentObj.transform.localPosition = Vector3.zero;
                contentObj.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// このインフォに直接ターゲットを保持させたかったら
    /// BannerPositionのインスタンスをしゅとくして仕込む（実際に動いている主がセットした方がBannerPosition側から行動できるので）
    /// </summary>
    /// <param name="bnrPos"></param>
    public void SetBannerPosition (BannerPosition bnrPos)
    {
        // A banner set here receives only later isActive changes; the value assigned earlier is
        // not replayed.
        this.bannerPosition = bnrPos;
    }

    public void ClickEvent ()
    {
        if (clickEventCb == null) {
            return;
        }
        clickEventCb ();
    }
}
