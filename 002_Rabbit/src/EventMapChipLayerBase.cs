/*
 * Base view for event map chip layers, holding date format strings, label and object references,
 * and selection and effect flags that derived classes set.
 */
using UnityEngine;

public class EventMapChipLayerBase : BaseDataView
{
    public string strFormatOpenDate = "MM/dd";
    public string strFormatWarningOpenDate = "MM/dd HH:mm";

    protected int eventId;
    public bool isSelect { get; protected set; }
    public bool isEffectExce { get; protected set; }
    public bool isModalOpen { get; private set; }

    public string formatCreateCount;
    public UILabel lblEffectId;
    public GameObject objNotSelect;

    /// <summary>
    /// 編集モードで使用するオープン日時フォーマット
    /// {0}:日
    /// {1}:時間
    /// </summary>
    public string strFormatOpenTarm;
    /// <summary>
    /// プレイヤー開始日
    /// </summary>
    public UILabel lblOpenDate;
    public GameObject objOpenDate;
    /// <summary>
    /// Opening時はロック無しで選択出来る
    /// 特殊形状用
    /// </summary>
    public GameObject objOpening;
    /// <summary>
    /// プレイヤー開始日時が未来だった場合のダイアログに表示する時間
    /// </summary>
    [Multiline]
    public string strFormatWarningText;

    /// <summary>
    /// isModalOpen has a private setter, so this is the only way derived classes can change it, and
    /// it always changes together with isEffectExce.
    /// </summary>
    protected void SetIsEffect(bool isEffect, bool isModal)
    {
        isEffectExce = isEffect;
        isModalOpen = isModal;

    }

    public void SetFormatText() {
    }
}
