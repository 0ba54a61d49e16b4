/*
 * Lists stat bonus entries in a scrollable table, either per character of a deck or from given
 * board data. SetData picks the mode and the title. A null board dictionary means the deck's
 * characters are listed; otherwise one entry is made per board record. Each entry is created by
 * the generator and added under the table, which is then laid out before the scroll view is reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rabbit.Generator.Chara;
using Rabbit.Model.Chara;
using Rabbit.Presenter.Chara;

public class UpStatusCheckDialogController : BaseDialogController
{
    [SerializeField]
    UIScrollView scrollView;
    [SerializeField]
    UITable table;
    [SerializeField]
    CharaUpStatusGenerator generator;

    Action callback;

    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/UpStatusCheckDialog";
        }
    }

    public override DialogController SetData(params object[] args)
    {
        UserDeckData userDeckData = GetArgs<UserDeckData>(0, args);
        var boardUpStatusDictionary = GetArgs<Dictionary<int, BoardUpStatusData>>(0, args);

        if (boardUpStatusDictionary == null)
        {
            UtilComponent.SetLabel(lblTitle, MST_MESSAGE.RABBIT_NOTE.MEMBER_STATUS_DETAIL);

            GenerateCharaUpStatus(userDeckData);
        }
        else
        {
            UtilComponent.SetLabel(lblTitle, MST_MESSAGE.RABBIT_NOTE.STATUS_DETAIL);

            Generate(boardUpStatusDictionary);
        }

        return this;
    }

    protected override void ViewActionWillApper()
    {
        Reposition();
        base.ViewActionWillApper();
    }

    void GenerateCharaUpStatus(UserDeckData deck)
    {
        // 重複なし
        var ids = new List<int>();

        // Only filled slots count, each character profile is taken once, and only profiles with an
        // entry in the user's bonus cache are kept; slots with profiles 7, 3, 7 give [3, 7] after
        // sorting.
        foreach (KeyValuePair<string, UserCharaData> pair in deck.slotList)
        {
            if (pair.Value == null)
                continue;

            if (ids.Contains(pair.Value.mstProfile.charaProfileId))
                continue;

            if (!Cache.user.charaUpStatus.ContainsKey(pair.Value.mstProfile.charaProfileId))
                continue;

            ids.Add(pair.Value.mstProfile.charaProfileId);
        }

        ids = ids.OrderBy(id => id).ToList();

        Generate(ids);
    }

    void Generate(List<int> list)
    {
        foreach (var id in list)
        {
            CharaUpStatusPresenter presenter;
            CharaUpStatusModel model;
            generator.Generate(out presenter, out model, id);
            // Passing false keeps the entry's local position and scale relative to the table
            // instead of its world placement.
            presenter.transform.SetParent(table.transform, false);
        }

        Reposition();
    }

    void Generate(Dictionary<int, BoardUpStatusData> boardUpStatusDictionary)
    {
        foreach (var boardUpStatusData in boardUpStatusDictionary)
        {
            CharaUpStatusPresenter presenter;
            CharaUpStatusModel model;
            generator.Generate(out presenter, out model, boardUpStatusData.Value);
            presenter.transform.SetParent(table.transform, false);
        }

        Reposition();
    }

    void Reposition()
    {
        // The table is laid out first, so the scroll view resets against the new layout.
        table.Reposition();
        scrollView.ResetPosition();
    }

    #region EVENT
    public void OnCloseModal()
    {
        // Taps are ignored while a process is running; otherwise a cancel sound plays and the
        // dialog hides.
        if (isProcess)
        {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
        Hide();
    }
    #endregion
}
