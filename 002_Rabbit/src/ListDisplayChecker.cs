/*
 * Tracks a list of transforms. Whenever the trigger transform's x or y world position changes, it
 * activates the targets inside the world-space bounds set by whichever limit transforms are
 * assigned and deactivates the rest. Targets come from AddTarget, or in bulk from AddTargetParent
 * and AddTargetList, which also run a check at once. After each pass, the targets at the extremes
 * of each limited axis are forced active.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登録されたトランスフォームの表示・非表示を切り替えます。
/// 制限座標以外のオブジェクトを非表示にするので、
/// リストなどをオブジェクト数に制限をかけてやる処理をしたい場合に使用します。
/// </summary>
public class ListDisplayChecker : ContentsBehaviour
{
    /// <summary>
    /// 表示判定を行う上限位置
    /// </summary>
    public Transform topLimit;
    /// <summary>
    /// 表示判定を行う下限位置
    /// </summary>
    public Transform bottomLimit;
    /// <summary>
    /// 表示判定を行う右限位置
    /// </summary>
    public Transform rightLimit;
    /// <summary>
    /// 表示判定を行う左限位置
    /// </summary>
    public Transform leftLimit;

    /// <summary>
    /// この座標が移動したときに上下限の判定を行います
    /// </summary>
    public Transform checkTrigger;
    /// <summary>
    /// Compared as a Vector2, so movement along z alone does not trigger a check.
    /// </summary>
    Vector2 prePosition;

    List<Transform> targetList = new List<Transform> ();

    public void ResetTargetList ()
    {
        // Replaces the list without touching the old targets, which keep their current active
        // state.
        targetList = new List<Transform> ();
    }

    /// <summary>
    /// 表示チェックをおこなうトランスフォームを追加する
    /// </summary>
    public void AddTarget (Transform target)
    {
        if (targetList == null) {
            ResetTargetList ();
        }
        // If there is no trigger yet, the first added target becomes the trigger.
        if (checkTrigger == null) {
            checkTrigger = target;
        }

        targetList.Add (target);
    }

    /// <summary>
    /// 親トランスフォーム以下にあるすべてのトランスフォームを表示チェックさせる
    /// </summary>
    public void AddTargetParent (Transform parent)
    {
        if (parent == null) {
            return;
        }

        // The parent replaces any earlier trigger, so moving the parent drives the checks.
        checkTrigger = parent;

        // Only direct children are added, not deeper descendants.
        foreach (Transform child in parent) {
            AddTarget (child);
        }

        CheckActiveObjects ();
    }

    /// <summary>
    /// 複数のトランスフォームを一度に表示チェックを行う
    /// </summary>
    public void AddTargetList (List<Transform> targetList)
    {
        if (targetList == null || targetList.Count == 0) {
            return;
        }

        foreach (var target in targetList) {
            AddTarget (target);
        }

        CheckActiveObjects ();
    }

    public void CheckActiveObjects ()
    {
        UpdateActivate ();
        // checkTrigger must be set before this call, because its position is read here.
        prePosition = checkTrigger.position;
    }

    void Update ()
    {
        if (checkTrigger == null) {
            return;
        }
        var nowPosition = (Vector2)checkTrigger.position;
        if (nowPosition != prePosition) {
            UpdateActivate ();
            prePosition = nowPosition;
        }
    }

    private void UpdateActivate ()
    {
        if (targetList == null || targetList.Count == 0) {
            return;
        }

        Transform topLimitTarget = null; // 上限のちかくのもの
        Transform bottomLimitTarget = null; // 下限の近くのもの
        Transform leftLimitTarget = null; // 左限の近くのもの
        Transform rightLimitTarget = null; // 右限の近くのもの

        foreach (Transform target in targetList) {
            // Destroyed targets compare equal to null in Unity; they are skipped but stay in the
            // list.
            if (target == null) {
                continue;
            }

            // 表示のオブジェクトを切り替える（非表示にしておかないと一瞬映ってしまったりする）
            var active = CheckDisplay (target);
            target.gameObject.SetActive (active);

            // 上下限の判定
            if (topLimit != null || bottomLimit != null) {
                // 上限の近くのもの
                if (topLimitTarget == null || topLimitTarget.position.y < target.position.y) {
                    topLimitTarget = target;
                }

                // 下限の近くのもの
                if (bottomLimitTarget == null || bottomLimitTarget.position.y > target.position.y) {
                    bottomLimitTarget = target;
                }
            }

            // 左右限の判定
            if (rightLimit != null || leftLimit != null) {
                // 左限の近くのもの
                if (leftLimitTarget == null || leftLimitTarget.position.x <= target.position.x) {
                    leftLimitTarget = target;
                }

                // 右限の近くのもの
                if (rightLimitTarget == null || rightLimitTarget.position.x >= target.position.x) {
                    rightLimitTarget = target;
                }
            }
        }

        //各上下限に近いオブジェクトはコライダー判定にひっかかるので必ず活性しておく
        UtilComponent.SetActive (topLimitTarget, true);
        UtilComponent.SetActive (bottomLimitTarget, true);
        UtilComponent.SetActive (leftLimitTarget, true);
        UtilComponent.SetActive (rightLimitTarget, true);
    }

    /// <summary>
    /// Bounds are inclusive: with topLimit at y 100, a target at 100 stays shown and one at 100.5
    /// is hidden. An unassigned limit imposes no bound.
    /// </summary>
    bool CheckDisplay (Transform target)
    {
        Vector3 targetPos = target.position;

        if (topLimit != null) {
            if (topLimit.position.y < targetPos.y) {
                return false;
            }
        }
        if (bottomLimit != null) {
            if (bottomLimit.position.y > targetPos.y) {
                return false;
            }
        }
        if (rightLimit != null) {
            if (rightLimit.position.x < targetPos.x) {
                return false;
            }
        }
        if (leftLimit != null) {
            if (leftLimit.position.x > targetPos.x) {
                return false;
            }
        }

        return true;
    }
}
