/*
 * Drives one box-gacha draw button. SetData stores the draw count, unit cost and owned amount,
 * writes the count and total-cost labels, and then greys the button out with a cover object when
 * it cannot be used. Init only wires the click action, so Init and SetData can run in either
 * order. Enable and Disable both record the cover's earlier state, and Restore puts that state
 * back.
 */
using UnityEngine;
using System;

public class EventBoxGachaButtonDataView : PrefabBehaviour
{

    [SerializeField, DisplayName("回数")]
    UILabel countLabel;
    [SerializeField, DisplayName("アイコン")]
    GameImageView icon;
    [SerializeField, DisplayName("必要数")]
    UILabel needLabel;
    /// <summary>所持数設定用</summary>
    [SerializeField, DisplayName("所持数")]
    UILabel haveLabel;
    /// <summary>ボタンが複数回ですか？</summary>
    [SerializeField, DisplayName("複数")]
    bool isMultipul;
    [SerializeField, DisplayName("グレーアウト用カバー")]
    GameObject coverObject;
    [SerializeField, DisplayName("ボタン")]
    ButtonComponent button;

    int _itemId;
    /// <summary>引くための数</summary>
    int _roll;
    /// <summary>必要数</summary>
    int _cost;
    /// <summary>所持数</summary>
    int _have;
    /// <summary>回すのに必要なコスト数</summary>
    int _rollCost;

    bool preIsActive;

    /// <summary>
    /// True while the grey-out cover is shown, which is while the button is disabled.
    /// </summary>
    public bool isActive { get { return coverObject.activeInHierarchy; } }

    public int Rool { get { return _roll; } }

    /// <summary>
    /// True when a positive draw count is set and the owned amount covers _rollCost; with a roll of
    /// 0 it is always false.
    /// </summary>
    public bool isRool { get { return 0 < _roll && !(_have < _rollCost); } }

    public void Init(Action doAction)
    {
        if (null != button)
        {
            button.BtnInit(doAction, ButtonComponent.Trigger.OnClick);
        }
    }

    /// <summary>ボタンを初期化</summary>
    public void SetData(int itemType, int itemId, int roll, int cost, int have)
    {
        _itemId = itemId;
        _roll = roll;
        _cost = cost;
        _have = have;

        // A zero roll still puts a count on the label: 1 for a single button and 2 for a multiple
        // one.
        int roolValue = roll;
        if (roll == 0)
        {
            roolValue = (!isMultipul) ? 1 : 2;
        }

        try
        {
            UtilComponent.SetLabel(countLabel, string.Format(MST_MESSAGE.BOX_GACHA.ROLL_BUTTON, roolValue));
        }
        catch (Exception e)
        {
            AppDebug.LogError(e.Message);
        }

        icon.LoadExchangeItem((APP_DEFINE.DROP_TYPE)itemType, itemId);
        // The total cost is the shown count times the unit cost, e.g. roll 5 and cost 3 give ×15;
        // with roll 0 on a multiple button it is 2 × cost.
        _rollCost = roolValue * cost;
        UtilComponent.SetLabel(needLabel, "×" + _rollCost);

        // A multiple button also needs more than one draw left, so roll 1 disables it even when
        // the player can afford it; roll 0 disables every button.
        if (!isRool || (isMultipul) && (1 >= roll) )
        {
            Disable();
        }
        else
        {
            Enable();
        }
    }

    public void Enable()
    {
        if (null != coverObject)
        {
            // Saved before the change so that Restore can undo this call.
            preIsActive = coverObject.activeInHierarchy;
        }
        UtilComponent.SetActive(coverObject, false);
    }

    public void Disable()
    {
        if (null != coverObject)
        {
            preIsActive = coverObject.activeInHierarchy;
        }
        UtilComponent.SetActive(coverObject, true);
    }

    public void Restore()
    {
        UtilComponent.SetActive(coverObject, preIsActive);
    }
}
