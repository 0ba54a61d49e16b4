/*
 * A debug screen that lists the master skills with an expected value for each one. It lets the
 * user filter by activation type and effect kind, sort by expected value and switch the level that
 * is shown. ViewActionPrep builds one DebugSkillListPanelData per skill and puts the same object
 * into two lists: skillPanelDataList holds the full set and setSkillPanelDataList holds the set
 * that is shown. Filtering rebuilds the shown set from the full set, while sorting and level
 * changes work on the shown set in place. Each of these ends in CreateUserSkillList, which binds
 * dataListView to the shown set again. The filter modal reports back through SortCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DebugSkillListController : PanelController
{
    [Header("sort parts")]
    public UILabel lblSortBtnName;
    public UILabel lblSortOrderBtnName;
    public UILabel lblascDescLabel;
    public TweenRotation tweenRotationIsSortOrder;
    public UISprite spArrow;
    public UIPanel scrollView;

    [Header("panel parts")]
    public GameObject objCover;
    public GameObject viewsParent;
    public UILabel ascDescButtonText;
    public UIGrid grid;
    public DataViewListComponent dataListView;

    /// <summary>
    /// Starts as true. When it is true, OnIsSortOeder sorts lowest expected value first; when it is
    /// false, highest first. The flag then flips, and SetSortOrderBtnName reads it to pick the
    /// order label.
    /// </summary>
    protected bool isSortOrder = true;

    /// <summary>
    /// Display text for each activation type. SortCallback uses it to build the filter label, and a
    /// type missing from it makes the lookup throw KeyNotFoundException.
    /// </summary>
    static public readonly Dictionary<MstSkillData.ACTIVATE_TYPE, string> sortNameActiveDic = new Dictionary<MstSkillData.ACTIVATE_TYPE, string>() {
        { MstSkillData.ACTIVATE_TYPE.NONE,"指定なし"},
        { MstSkillData.ACTIVATE_TYPE.GAME_START,"ゲーム開始時"},
        { MstSkillData.ACTIVATE_TYPE.PERFECT_COUNT,"Perfect判定"},
        { MstSkillData.ACTIVATE_TYPE.COMBO_COUNT,"コンボ判定"},
        { MstSkillData.ACTIVATE_TYPE.PASS_TIME,"時間経過"},
        { MstSkillData.ACTIVATE_TYPE.ATTRIBUTE_EVENT,"特定属性の間"},
        { MstSkillData.ACTIVATE_TYPE.FEVER_EVENT,"フィーバー時"},
        { MstSkillData.ACTIVATE_TYPE.FULL_COMBO,"フルコンボ時"},
        { MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO,"Perfectコンボ"},
    };
    /// <summary>
    /// Effect-kind codes as ints, with their display text, where key 0 means no filter.
    /// DebugSkillListEffectPopupList fills its popup from these values and maps the chosen text
    /// back to a key. SkillTypeActEffSortPreparation treats any effect kind that is not a key here
    /// as the other category.
    /// </summary>
    static public readonly Dictionary<int, string> sortNameEffectDic = new Dictionary<int, string>
    {
        { 0, "指定なし" },
        { 10, "全属性ステータスアップ" },
        { 11, "赤属性ステータスアップ" },
        { 12, "青属性ステータスアップ" },
        { 13, "緑属性ステータスアップ" },
        { 14, "赤、緑ステータスアップ" },
        { 15, "青、緑ステータスアップ" },
        { 16, "赤、青ステータスアップ" },
        { 31, "スコアUP(固定値)" },
        { 32, "スコアUP(倍率)" },
        { 40, "判定領域拡大" },
        { 41, "判定強化" },
        { 43, "コンボ継続" },
        { 42, "判定領域拡大スコアダウン" },
        { 44, "判定領域縮小スコアアップ" },
        { 50, "ボルテージ増加量アップ" },
        { 100, "その他" },
    };



    /// <summary>
    /// Holds every skill built in ViewActionPrep, in master enumeration order. Filtering always
    /// starts from this list, so a new filter replaces the last one rather than narrowing it.
    /// </summary>
    private List<DebugSkillListPanelData> skillPanelDataList = new List<DebugSkillListPanelData>();
    /// <summary>
    /// The list bound to dataListView. It holds the same objects as skillPanelDataList, so a level
    /// set through it still shows after a later filter brings a skill back.
    /// </summary>
    private List<DebugSkillListPanelData> setSkillPanelDataList = new List<DebugSkillListPanelData>();
    /// <summary>
    /// Level used to build each panel entry and read by filtering for activateType and effectKind,
    /// whatever level a row currently shows.
    /// </summary>
    private int defaultLv = 1;
    private bool isInit = true;     // 初期化が終わっているかのフラグです。
    /// <summary>
    /// Scroll view y recorded on the first list build; each later rebuild moves the view and its
    /// clip offset back to this value.
    /// </summary>
    private float initViewsYPosition;
    private bool isDesc;

    /// <summary>
    /// view actions
    /// </summary>
    protected override void ViewActionWillApper()
    {
        InitSortPanel();

        ViewDidApper();
    }

    protected override void ViewActionPrep()
    {
        // data set
        foreach (var skill in Cache.mst.skill)
        {
            // Cache.mst.skill maps a skill id to its per-level table; the panel data receives the
            // whole table and starts at defaultLv.
            DebugSkillListPanelData data = new DebugSkillListPanelData(skill.Key, defaultLv, Cache.mst.skill[skill.Key]);

            // A character is linked when its center or appeal skill id equals this skill's id, so
            // one skill can list several characters.
            foreach (KeyValuePair<int, MstCharaData> charaData in Cache.mst.chara)
            {
                if (charaData.Value.centerSkillId == data.id || charaData.Value.appealSkillId == data.id)
                {
                    data.SetIdMatchCharaData(charaData.Value);
                }
            }

            skillPanelDataList.Add(data);
            setSkillPanelDataList.Add(data);
        }
        base.ViewActionPrep();

        // Runs after base preparation. This first call also records the scroll view's starting y.
        CreateUserSkillList();
    }

    //ソートパネルのオブジェクト以下の生成処理
    private void CreateUserSkillList()
    {
        // Registers the row prefab and SkillListView as the per-row binder, then hands over the
        // shown list. It runs after every filter, sort and level change.
        dataListView.InitSetting(PREFAB_PATH.PARTS.DEBUG.DEBUG_SKILL_LIST, SkillListView, grid);
        dataListView.InitData<DebugSkillListPanelData>(setSkillPanelDataList);

        //インスペクター上の座標に戻す処理(本来はGridとClippingのサイズによって動的処理ですが、現装備では上からの挿入なので固定で行っています。)
        if (isInit)
        {
            initViewsYPosition = scrollView.transform.position.y;   //newした段階で生成されているため、インスペクターで指定した値から始める処理
            isInit = false;
        }
        else
        {
            // Later rebuilds put both the panel position and its clipOffset y back to the recorded
            // value.
            scrollView.transform.position = new Vector2(scrollView.transform.position.x, initViewsYPosition);
            scrollView.clipOffset = new Vector2(scrollView.clipOffset.x, initViewsYPosition);

        }
    }

    /// <summary>
    /// layouts
    /// </summary>
    /// <param name="prefabComponent"></param>
    /// <param name="data"></param>
    private void SkillListView(PrefabBehaviour prefabComponent, System.Object data)
    {
        // Each row receives one DebugSkillListPanelData. The prefab must be a
        // DebugSkillListPluralDataView, otherwise the cast gives null and the next call throws
        // NullReferenceException.
        DebugSkillListPanelData setData = data as DebugSkillListPanelData;
        var plural = prefabComponent as DebugSkillListPluralDataView;
        plural.PlualInit(setData);

        plural.ViewWillApper(null);
    }

    /// <summary>
    /// when charge sort item, invoked this function
    /// </summary>
    public void OnSortBtn()
    {
        // Shows the cover while the filter modal is open; the cancel handler hides it again.
        UtilComponent.SetActive(objCover, true);
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        var modalData = new DebugSkillFilterModalDisplayOption(PREFAB_PATH.MODAL.DEBUG_SKILL_LIST);
        // SortCallback receives the chosen activation type and effect code when the modal's done
        // button is pressed.
        modalData.SetDebugSkillListFilterCallback(SortCallback);

        modalData.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (dispOpt) =>
        {
            UtilComponent.SetActive(objCover, false);
        });

        // Replaces the cancel entry assigned just above, so CancelPushed is the handler that runs;
        // both hide the cover.
        modalData.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, CancelPushed);

        AppMgrs.scene.ShowModal(modalData);
    }

    /// <summary>
    /// when charge cancel item, invoked this function
    /// </summary>
    /// <param name="dispOpt"></param>
    private void CancelPushed(ModalDisplayOption dispOpt)
    {
        UtilComponent.SetActive(objCover, false);
    }

    /// <summary>
    /// when charge sorting item, invoked this function
    /// </summary>
    public virtual void OnIsSortOeder()
    {
        UtilComponent.SetActive(objCover, true);
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The key is each skill's expected value at its current drowLv, so a level change alters
        // the order on the next sort. For example, values 75 and 20 become [75, 20] here when the
        // flag is false, and [20, 75] in the other branch.
        if (!isSortOrder)
        {
            //スキルリストのソート処理です。
            setSkillPanelDataList.Sort((DebugSkillListPanelData a, DebugSkillListPanelData b) => b.expecteds[b.drowLv] - a.expecteds[a.drowLv]);
            AppDebug.Log("昇順ボタン押された");
        }
        else
        {
            setSkillPanelDataList.Sort((DebugSkillListPanelData a, DebugSkillListPanelData b) => a.expecteds[a.drowLv] - b.expecteds[b.drowLv]);
            AppDebug.Log("降順ボタン押された");
        }

        // The list is rebuilt before the flag flips, so the label then names the order just
        // applied; the first click sorts lowest first and the label shows the ascending text.
        CreateUserSkillList();
        isSortOrder = !isSortOrder;

        //昇順降順の文字出力部
        SetSortOrderBtnName();

        UtilComponent.SetActive(objCover, false);
    }

    /// <summary>
    /// EditParts インスペクターで設定した生成処理の起動部分です。
    /// </summary>
    protected void InitSortPanel()
    {
        // Key 0 is the no-filter entry, so the filter label starts with that text.
        UtilComponent.SetLabel(lblSortBtnName, sortNameEffectDic[0]);
        SetSortOrderBtnName();
    }

    private void SetSortOrderBtnName()
    {
        if (isSortOrder)
        {
            UtilComponent.SetLabel(lblSortOrderBtnName, "期待値降順");
        }
        else
        {
            UtilComponent.SetLabel(lblSortOrderBtnName, "期待値昇順");
        }
    }

    protected virtual void SortCallback(MstSkillData.ACTIVATE_TYPE activateFilterType, int effectFilterType)
    {
        // effectFilterType is a key of sortNameEffectDic, because the effect popup returns only
        // keys or 0. It is cast to EFFECT_KIND for the filter.
        int n = effectFilterType;
        AppDebug.Log(effectFilterType);
        // The label is the effect text, a slash, then the activation text; with both filters at 0
        // it shows the no-filter text twice.
        string labelText = sortNameEffectDic[effectFilterType] + "/";
        labelText += sortNameActiveDic[activateFilterType];

        UtilComponent.SetLabel(lblSortBtnName, labelText);
        // The filtered list follows master order, so an earlier expected-value sort is lost until
        // the order button is pressed again.
        SkillTypeActEffSortPreparation(activateFilterType, (MstSkillData.EFFECT_KIND)n);
        CreateUserSkillList();
    }

    private void SkillTypeActEffSortPreparation(MstSkillData.ACTIVATE_TYPE activateFilterType, MstSkillData.EFFECT_KIND effectFilterType)
    {
        int count = 0;
        bool isActFlg = false;
        bool isEffFlg = false;
        List<DebugSkillListPanelData> work = new List<DebugSkillListPanelData>();

        foreach (DebugSkillListPanelData data in skillPanelDataList)
        {
            //任意のソート結果をskillPanelDataListからworkに持っていく処理
            isActFlg = false;
            isEffFlg = false;
            count = 0;

            // Every check reads the skill's defaultLv entry. For the other category, a skill
            // passes only when that entry's effect kind equals no key of sortNameEffectDic, which
            // means count stays 0.
            if (effectFilterType == MstSkillData.EFFECT_KIND.EFFECT_ANOTHER)
            {
                AppDebug.Log("その他入った" + effectFilterType);

                //その他のキーが含まれているかのチェック
                foreach (KeyValuePair<int, string> keyValue in sortNameEffectDic)
                {
                    if ((int)data.skills[defaultLv].effectKind == keyValue.Key)
                    {
                        count++;
                    }
                }

                if (count == 0)
                {
                    isEffFlg = true;
                }
            }
            else if (data.skills[defaultLv].effectKind == effectFilterType || (int)effectFilterType == 0)
            {
                isEffFlg = true;
            }

            // A filter value of 0 accepts every skill; otherwise the defaultLv value must equal
            // the filter. A skill is kept only when both the activation check and the effect check
            // pass.
            if (data.skills[defaultLv].activateType == activateFilterType || (int)activateFilterType == 0)
            {
                isActFlg = true;
            }

            if (isActFlg)
            {
                if (isEffFlg)
                {
                    work.Add(data);
                }
            }
            
        }

        // The shown list is cleared and refilled in place; if nothing matches it stays empty and
        // CreateUserSkillList binds an empty list.
        setSkillPanelDataList.Clear();

        for (int i = 0; i < work.Count; i++)
        {
            setSkillPanelDataList.Add(work[i]);
            AppDebug.Log("スキル名:" + work[i].skills[defaultLv].name + "   Count:" + i);
            AppDebug.Log("詳細:" + work[i].skills[defaultLv].comment);
        }
    }


    private void SkillListLvChange(int changeLv)
    {
        // Only skills in the current filter change level. SetDrowLv caps the level at each skill's
        // maxLv, so choosing 5 on a three-level skill shows level 3. Skills hidden by the filter
        // keep their old level.
        for(int i = 0; i < setSkillPanelDataList.Count; i++)
        {
            setSkillPanelDataList[i].SetDrowLv(changeLv);
        }
        CreateUserSkillList();
    }

    /// <summary>
    /// Button handlers for levels 1 to 5, each of which rebuilds the list through
    /// SkillListLvChange.
    /// </summary>
    public void OnSkillLvSort1()
    {
        SkillListLvChange(1);
    }

    public void OnSkillLvSort2()
    {
        SkillListLvChange(2);

    }

    public void OnSkillLvSort3()
    {
        SkillListLvChange(3);

    }

    public void OnSkillLvSort4()
    {
        SkillListLvChange(4);

    }

    public void OnSkillLvSort5()
    {
        SkillListLvChange(5);
    }
}
