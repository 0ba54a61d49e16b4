/*
 * Handles the sort and filter dialog for card lists. SetData takes a sort category, the current
 * CharaSortParam and a storage flag. ViewActionPrep sets the labels, builds sort buttons for the
 * gallery and scout categories, and shows filter buttons for campaigns that are running. Each time
 * the dialog appears, ViewUpdate makes every button group match param. Presses on display,
 * priority, normal-sort and filter buttons only switch buttons on and off. OnDoneButton and
 * OnSortButton copy the selection into param, pass it to decideAction and hide the dialog. The
 * character and skill sub-dialogs write into param directly and then call ViewUpdate again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SortDialogController : BaseDialogController
{
    public UIGrid gridSortButtonParent;

    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/SortFilter/SortDialog";
        }
    }

    // 表示順のタイトル
    public UILabel lblDisplayTitle;

    // 表示順のボタン
    public PriorityButton[] displayBtns;

    // プライオリティのタイトル
    public UILabel lblPriorityTitle;

    // プライオリティのボタン
    public PriorityButton[] priorityBtns;

    // ソートのタイトル
    public UILabel lblSortTitle;

    // 通常のボタン
    public PriorityButton[] normalSortBtns;

    // ソートのボタン
    public List<SortButton> sortBtns;

    // フィルターのタイトル
    public UILabel lblFilterTitle;

    // フィルターのボタン
    public PriorityButton[] filterBtns;

    [SerializeField]
    private UIScrollView filterScrollView;

    // ボタンのラベル
    public UILabel lblDone;

    // ソートカテゴリー
    private APP_DEFINE.SORT.SORT_TYPE sortCategory;

    // 持ち物かどうか
    private bool isStorage;

    // ギャラリーのソートの種類
    private readonly APP_DEFINE.SORT.CARD_SORT_TYPE[] gallerySortTypes =
    {
        APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID,
        APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE,
        APP_DEFINE.SORT.CARD_SORT_TYPE.RARE,
        APP_DEFINE.SORT.CARD_SORT_TYPE.ID
    };

    // スカウトのソートの種類
    private readonly APP_DEFINE.SORT.CARD_SORT_TYPE[] scoutSortTypes =
    {
        APP_DEFINE.SORT.CARD_SORT_TYPE.ID,
        APP_DEFINE.SORT.CARD_SORT_TYPE.RARE,
        APP_DEFINE.SORT.CARD_SORT_TYPE.SCOUT_POINT,
        APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE
    };

    private CharaSortParam param = new CharaSortParam();

    /// <summary>
    /// Arguments are read by position: 0 is the sort category, 1 is the sort parameters and 2 is
    /// the storage flag.
    /// </summary>
    public override DialogController SetData(params object[] args)
    {
        sortCategory = GetArgs<APP_DEFINE.SORT.SORT_TYPE>(0, args);
        param = GetArgs<CharaSortParam>(1, args);
        isStorage = GetArgs<bool>(2, args);
        return this;
    }

    // ボタンの生成
    private void CreateSortButton(APP_DEFINE.SORT.CARD_SORT_TYPE[] sortTypes)
    {
        // Old children are destroyed before new buttons are made, and sortBtns is cleared with
        // them, so calling this twice leaves no stale entries in the list.
        UtilComponent.DestroyChildren(gridSortButtonParent.gameObject);
        sortBtns.Clear();
        foreach (var sortType in sortTypes)
        {
            var data = PrefabBehaviour.Load<SortButton>(PREFAB_PATH.PARTS.SORT.SORT_BUTTON_VIEW, gridSortButtonParent.transform, string.Format("{0}", (int) sortType));
            data.SetButton(sortType);
            data.InitBtn(data.buttonComponent, OnSortButton);
            sortBtns.Add(data);
            data.ViewWillApper();
        }

        gridSortButtonParent.Reposition();
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblDone, MESSAGE_DEFINE.BUTTON.DONE);
        UtilComponent.SetLabel(lblDisplayTitle, MST_MESSAGE.FILTER.DISPLAY_GROUP_TITLE);
        UtilComponent.SetLabel(lblPriorityTitle, MST_MESSAGE.FILTER.PRIORITY_GROUP_TITLE);
        UtilComponent.SetLabel(lblSortTitle, MST_MESSAGE.FILTER.SORT_GROUP_TITLE);
        UtilComponent.SetLabel(lblFilterTitle, MST_MESSAGE.FILTER.FILTER_GROUP_TITLE);

        // Only GALLERY and SCOUT build sort buttons at run time. The other categories keep
        // whatever sortBtns holds from the prefab.
        switch (sortCategory)
        {
            case APP_DEFINE.SORT.SORT_TYPE.CHARA:
                break;
            case APP_DEFINE.SORT.SORT_TYPE.GALLERY:
                CreateSortButton(gallerySortTypes);
                break;
            case APP_DEFINE.SORT.SORT_TYPE.STORAGE:
                break;
            case APP_DEFINE.SORT.SORT_TYPE.SCOUT:
                CreateSortButton(scoutSortTypes);
                break;
            case APP_DEFINE.SORT.SORT_TYPE.MULTI_CATALOG:
                break;
        }

        // 開催中のキャンペーンを取得
        var campaigns = Cache.mst.GetOpenBonusCampaign().Values.ToArray();

        // キャンペーン効果あり：獲得信頼度
        if (campaigns.Any(e => e.BonusType == APP_DEFINE.CAMPAIGN_BONUS_TYPE.LIVE_GET_TRUST_UP))
        {
            filterBtns.SingleOrDefault(e => e.filterType == APP_DEFINE.SORT.CARD_FILTER_TYPE.LIVE_GET_TRUST_UP).SafeActive(true);
        }

        // キャンペーン効果あり：獲得経験値
        if (campaigns.Any(e => e.BonusType == APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP))
        {
            filterBtns.SingleOrDefault(e => e.filterType == APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_GET_EXP_UP).SafeActive(true);
        }

        // キャンペーン効果あり：ライブ成功率アップ
        if (campaigns.Any(e => e.BonusType == APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_SUCCESS_RATIO_UP))
        {
            filterBtns.SingleOrDefault(e => e.filterType == APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_SUCCESS_RATIO_UP).SafeActive(true);
        }

        ViewPreped();
    }

    // 出力する際の処理
    protected override void ViewActionWillApper()
    {
        // ViewUpdate runs before the base appear step, so the buttons already show param when the
        // dialog becomes visible.
        ViewUpdate();
        base.ViewActionWillApper();
    }

    // 出力の再処理
    private void ViewUpdate()
    {
        // Each button group resets itself from the matching field of param. The runtime sort
        // buttons use CheckSortType instead of an Init method.
        foreach (var btn in displayBtns)
        {
            btn.InitNormalSort(param.displayType);
        }

        foreach (var btn in priorityBtns)
        {
            btn.InitPriority(param.priorityType);
        }

        foreach (var btn in normalSortBtns)
        {
            btn.InitNormalSort(param.sortType);
        }

        foreach (var btn in sortBtns)
        {
            btn.CheckSortType(param.sortType);
        }

        foreach (var btn in filterBtns)
        {
            btn.InitFilter(param.filterType);
        }

        if (filterScrollView != null)
        {
            filterScrollView.ResetPosition();
        }
    }

    // プライオリティのボタンを押したとき
    public virtual void OnPriorityButton(PriorityButton priorityButton)
    {
        foreach (var btn in priorityBtns)
        {
            // Works like a radio group: every priority button goes off, then the pressed one goes
            // on. param is changed only later, on commit.
            btn.ButtonOff();
        }

        priorityButton.ButtonOn();
    }

    // 通常のボタンを押したとき
    public virtual void OnNormalSortButton(PriorityButton sortButton)
    {
        foreach (var btn in normalSortBtns)
        {
            btn.ButtonOff();
        }

        sortButton.ButtonOn();
    }

    // ソートボタンを押したときの挙動
    public virtual void OnSortButton(BaseDataView data)
    {
        // A sort button commits at once. It takes its own sort type and the priority button that
        // is on, calls decideAction and closes, with no press of the done button.
        var sortButton = data as SortButton;
        param.sortType = sortButton.sortType;

        // 選択中のプライオリティを取得
        foreach (var btn in priorityBtns)
        {
            // If more than one priority button is on, the last one in the array wins. If none is
            // on, param.priorityType keeps its previous value.
            if (btn.isButtonOn)
            {
                param.priorityType = btn.priorityType;
            }
        }

        if (decideAction != null)
        {
            decideAction(param);
        }

        Hide();
    }

    // 表示順ボタンを押したとき
    public virtual void OnDisplayButton(PriorityButton sortButton)
    {
        foreach (var btn in displayBtns)
        {
            btn.ButtonOff();
        }

        sortButton.ButtonOn();
    }

    // フィルターボタンを押したとき
    public virtual void OnFilterButton(PriorityButton filterButton)
    {
        foreach (var btn in filterBtns)
        {
            btn.ButtonOff();
        }

        // Any filter button press drops the chosen character ids, so a character filter picked
        // earlier does not carry over to a different filter.
        param.charaFilterIds = new ArrayList();

        filterButton.ButtonOn();
    }

    // 決定ボタン
    public void OnDoneButton()
    {
        // 表示順ボタン
        foreach (PriorityButton displayBtn in displayBtns)
        {
            // In every group below, the last button that is on sets the field. A group with no
            // button on leaves its field in param unchanged.
            if (displayBtn.isButtonOn)
            {
                param.displayType = displayBtn.sortType;
            }
        }

        // プライオリティボタン
        foreach (PriorityButton priorityBtn in priorityBtns)
        {
            if (priorityBtn.isButtonOn)
            {
                param.priorityType = priorityBtn.priorityType;
            }
        }

        // ソートボタン
        foreach (PriorityButton sortBtn in normalSortBtns)
        {
            if (sortBtn.isButtonOn)
            {
                param.sortType = sortBtn.sortType;
            }
        }

        // フィルターボタン
        foreach (PriorityButton filterButton in filterBtns)
        {
            if (filterButton.isButtonOn)
            {
                param.filterType = filterButton.filterType;
            }
        }

        if (decideAction != null)
        {
            decideAction(param);
        }

        Hide();
    }

    // キャラクターフィルターボタン
    public void OnCharaFilter()
    {
        // The sub-dialog starts from the current character ids. If it returns a list, that list
        // becomes the character filter. If it returns no arguments, the filter goes back to NOT.
        DialogManager.Show<CharaFilterDialogController>(false)
            .SetTitle(MST_MESSAGE.FILTER.FILTER_GROUP_TITLE)
            .SetData(param.charaFilterIds)
            .SetDecideAction(args =>
            {
                if (0 < args.Length)
                {
                    SetCharaFilter((ArrayList) args[0]);
                }
                else
                {
                    ResetCharaList();
                }
            })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, _ =>
            {
                CancelFilter();
            });
    }

    // キャラクターフィルターのセット
    private void SetCharaFilter(ArrayList charaFilterIds)
    {
        // ViewUpdate afterwards makes the filter buttons show that the character-profile filter is
        // now the one in use.
        param.filterType = APP_DEFINE.SORT.CARD_FILTER_TYPE.CHARA_PROFILE_ID;
        param.charaFilterIds = charaFilterIds;
        ViewUpdate();
    }

    private void ResetCharaList()
    {
        // キャラクター情報が無くなったら、フィルタを変更する
        param.filterType = APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT;
        param.charaFilterIds = new ArrayList();
        ViewUpdate();
    }

    private void CancelFilter()
    {
    }

    // スキルフィルターボタン
    public void OnSkillFilter()
    {
        DialogManager.Show<SkillFilterDialogController>(false)
            .SetData(2, param.skillSortTypes)
            .SetDecideAction(args =>
            {
                // args[1] chooses between the SKILL filter and NOT. args[0] holds the chosen skill
                // list, which is stored even when the filter is set to NOT.
                param.filterType = (bool) args[1] ? APP_DEFINE.SORT.CARD_FILTER_TYPE.SKILL : APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT;
                param.skillSortTypes = (List<int>) args[0];
                ViewUpdate();
            })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, args =>
            {
                CancelFilter();
            });
    }
}
