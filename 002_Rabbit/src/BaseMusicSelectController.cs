/*
 * Drives a two-pane music selection screen: a scrolling left list with one entry per unlocked
 * stage group, and a right-hand detail view for whichever entry is centred. Subclasses supply the
 * prefabs, the master-data lookups and the API call; the API result is expected to come back
 * through InstantiateMusicList, which filters the groups by difficulty, reuses or creates list
 * entries, sorts them by sort_no and positions them. Each frame, Update watches which entry the
 * centring component has targeted and refreshes the detail view, background music and attributes
 * when it changes. Difficulty picks from the detail view go through ChangeDifficult, which may
 * rebuild the list and recolour every entry over several frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class BaseMusicSelectController : PanelController
{
    [Header("Left Music List")]

    public UICenterOnChild centerOnChild;
    /// <summary>
    /// Supplies the currently targeted list entry that UpdateCenterItem compares against
    /// centerObject every frame.
    /// </summary>
    public ObjectSelectTarget objectSelectTarget;

    public StageGroupListAnimator stageGroupListAniamtor;

    public UIWidget[] nextButtonWidget;

    /// <summary>
    /// Summary view of the centred group; UpdateCenterItem compares its group id to skip refreshing
    /// when the same group is re-centred.
    /// </summary>
    public StageGroupDataView targetStageGroupDataView;

    // childDataview
    public StageGroupDataView stageGroupDataView;

    public MoveToTarget lineEffect;
    public MoveToTarget[] lineSubEffects;

    /// <summary>
    /// Vertical spacing between list entries used by SetDataViewPosition; entries are laid out
    /// downward, so each step subtracts this value from y.
    /// </summary>
    public float listHeight = 110f;

    // ================= right parent
    public Transform parentSelectMusic;

    // scroll view

    public UIPanel selectMusicScrollPanel;

    /// <summary>
    /// Captured in ViewActionPrep and restored by InitScrollView so each rebuild of the list starts
    /// from the same scroll position.
    /// </summary>
    Vector3 basePositionParentSelectMusic;
    Vector2 baseOffSetSelectMusicScrollView;

    // child = SelectMusicDetail
    public GameObject parentMusicDataView;
    /// <summary>
    /// Animator bool parameter set true on appear and false on disappear.
    /// </summary>
    public string boolKeyActivate = "isActive";
    public AttributeRateDataView attributeDataView;

    // ==========
    public Animator activateAnimator;

    public ObjectTransitioner _transitioner;

    public ObjectTransitioner _transitionerList;
    public ObjectTransitioner _transitionerRight;

    public AudioClip seMusicChange;
    public AudioClip seDifficultChange;

    public AudioSource seAudioSource;

    public GameObject objRightCover;

    public UIAnchor leftAnchor;
    public UIAnchor rightAnchor;
    
    /// <summary>
    /// List entry last handled by UpdateCenterItem; DisplayTargetStageGroupInfo reads the selected
    /// group from it.
    /// </summary>
    protected GameObject centerObject;
    GameObject movingCenterObject;

    /// <summary>
    /// preCeneterPos and stopTime track movement of the centring transform: stopTime resets to 0
    /// whenever the position changes and otherwise accumulates frame time.
    /// </summary>
    Vector3 preCeneterPos = Vector3.zero;
    float stopTime;

    protected abstract string prefabSelectMusic { get; }
    protected abstract string prefabMusicDataView { get; }

    /// <summary>
    /// List entries keyed by stage_group_id; entries are kept across rebuilds and deactivated
    /// rather than destroyed, so a group shown again reuses its view.
    /// </summary>
    protected Dictionary<int, StageGroupDataView> dispGroupDataViewList;

    /// <summary>
    /// Null by default; when a subclass returns null, ChangeDifficult recolours the target view and
    /// always starts the recolouring coroutine instead of switching a background image.
    /// </summary>
    protected virtual LiveBackGroundImage backGroundImage
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// True until the first centred entry has been handled; while set, UpdateCenterItem updates the
    /// detail view immediately and does not increment the process counter.
    /// </summary>
    protected bool isFirst;

    protected MstStageGroupData selectStageGroup;

    Dictionary<int, MstStageData> mstStageList;

    protected List<int> unloackedStageIds;

    /// <summary>
    /// Unlocked stages per stage group id, as last passed to InstantiateMusicList; ChangeDifficult
    /// rebuilds the list from it and InitTargetStageGroupDataView indexes it by group id.
    /// </summary>
    protected Dictionary<int, List<MstStageData>> unlockedStageDict;

    protected MstStageData firstStageData;
    protected BaseLivePageController baseLivePageCtrl;

    protected int preSelectStageGroupID;
    /// <summary>
    /// Starts at int.MinValue so the first ChangeDifficult call does not take the
    /// unchanged-background early return unless a background id equals int.MinValue.
    /// </summary>
    protected int preBackGroundID = int.MinValue;

    protected int preDifficultyLabel;

    /// <summary>
    /// Difficulty label currently shown; 0 is treated as 1 when the detail view is filled.
    /// </summary>
    protected int lastSelectDifficulty;

    /// <summary>
    /// Group ids in the on-screen order (ascending sort_no); ChangeMusicInfoDifficulty walks this
    /// list and wraps around it.
    /// </summary>
    protected List<int> sortedGroupIdList = new List<int>();

    /// <summary>
    /// prepare
    /// </summary>
    protected override void ViewActionPrep()
    {
        // Reset on every preparation so the first centred entry after the list is built skips the
        // line effect and the process counter.
        isFirst = true;

        if (leftAnchor != null && leftAnchor.uiCamera == null)
        {
            leftAnchor.uiCamera = AppMgrs.sceneMain.pageMgr.MainCamera;
        }

        if (rightAnchor != null && rightAnchor.uiCamera == null)
        {
            rightAnchor.uiCamera = AppMgrs.sceneMain.pageMgr.MainCamera;
        }

        if (selectMusicScrollPanel != null)
        {
            // The base position is captured before InitScrollView runs, so the reset below
            // restores the panel to its layout position.
            basePositionParentSelectMusic = selectMusicScrollPanel.transform.localPosition;
            baseOffSetSelectMusicScrollView = selectMusicScrollPanel.clipOffset;
        }
        // Subclass hook that runs before the stage data request; the default does nothing.
        SetFirstData();

        // init with first position
        InitScrollView();

        ApiGetStageData();
    }

    void InitScrollView()
    {
        // Restores the panel's position and clip offset, and moves an attached SpringPanel's
        // target to the restored y so a running spring does not pull the panel back to its old
        // target.
        if (selectMusicScrollPanel)
        {
            selectMusicScrollPanel.transform.localPosition = basePositionParentSelectMusic;
            selectMusicScrollPanel.clipOffset = baseOffSetSelectMusicScrollView;
            SpringPanel sp = selectMusicScrollPanel.GetComponent<SpringPanel>();
            if (sp != null)
            {
                sp.target.y = selectMusicScrollPanel.transform.localPosition.y;
            }
        }
    }

    /// <summary>
    /// view will app per
    /// </summary>
    protected override void ViewActionWillApper()
    {
        // Runs the list transitioner first, then ForceDisplay both when the right transitioner
        // finishes and again after 0.3 seconds.
        ViewDidApper();

        // start activate animation before set transitioner active
        if (activateAnimator != null)
        {
            activateAnimator.SetBool(boolKeyActivate, true);
        }

        TransitionerSetMoveActive(_transitionerList);

        SetMoveActiveStageGroupDataView();

        CallbackWaitForSeconds(ForceDisplay, 0.3f);

        // Cached so ChangeBGM can play music; ChangeBGM skips the music call when the current page
        // is not a BaseLivePageController.
        baseLivePageCtrl = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
    
        InitWillAppear();

        // When despleyed is false, the default selection is deferred by 0.3 seconds through the
        // scene's callback; otherwise it runs immediately.
        if(!despleyed){
            AppMgrs.scene.CallbackWaitForSeconds(SetDefaultSelectDataView, 0.3f);
        } else {
            SetDefaultSelectDataView();
        }
    }

    protected void SetMoveActiveStageGroupDataView()
    {
        _transitionerRight.SetMoveActive(ForceDisplay);
    }

    protected void ForceDisplay()
    {
        // Move後の黒いobjが表示されてしまうので、初期値で生成を行い、ボタンのフォーカス時に割れるのを防ぐ
        if (nextButtonWidget != null)
        {
            // Marks every next-button widget and every widget under list entries that carry a
            // StageGroupDataView as changed, forcing NGUI to rebuild their geometry.
            foreach (UIWidget w in nextButtonWidget)
            {
                w.MarkAsChanged();
            }
        }
        if (_transitionerList != null)
        {
            foreach (GameObject obj in _transitionerList.leftObjects)
            {
                StageGroupDataView dataView = obj.GetComponent<StageGroupDataView>();
                if (dataView != null)
                {
                    dataView.GetComponentsInChildren<UIWidget>().Foreach((e) =>
                    {
                        e.MarkAsChanged();
                    });
                }
            }
        }
    }

    protected virtual void InitWillAppear()
    {
        if(backGroundImage!=null){
            // Resets the background fade image each time the view appears, when a subclass
            // supplies one.
            backGroundImage.InitFadeImage();
        }
    }

    protected virtual void SetFirstData() { }

    protected void SetDefaultSelectDataView()
    {
        // せんたくされたじょうたーを変更する

        isFirst = true;

        // 初期表示はfirstStageData
        if (firstStageData != null)
        {
            // The difficulty of firstStageData becomes the one the detail view opens with.
            lastSelectDifficulty = firstStageData.difficulty_label;

            // Centres on each group in dictionary order until the one holding firstStageData is
            // reached, then selects it and fills the detail view; if no group matches, the last
            // group enumerated is left centred and nothing is selected. Does nothing when
            // firstStageData is null.
            foreach (KeyValuePair<int, StageGroupDataView> groupData in dispGroupDataViewList)
            {
                centerOnChild.CenterOn(groupData.Value.transform);

                if (groupData.Key == firstStageData.stage_group_id)
                {
                    selectStageGroup = groupData.Value.mstStageGroupData;
                    centerOnChild.CenterOn(groupData.Value.transform);
                     
                    DisplayTargetStageGroupInfo();

                    break;
                }
            }
        }
        
    }

    protected abstract MstStageGroupData GetStageGroupData(int stageGroupId);
    protected abstract System.Collections.Generic.IDictionary<int, MstStageData> GetDictStage(int stageGroupId);
    protected abstract void ApiGetStageData();

    /// <summary>
    /// Rebuilds the left list from the unlocked stages. A group is listed only if at least one of
    /// its stages has displayDifficulty. When firstStageData is null, the first stage enumerated
    /// takes its place, and a displayDifficulty of 0 or less is replaced by that stage's
    /// difficulty. For example, with displayDifficulty 0 and a first stage of difficulty 2, only
    /// groups containing a difficulty-2 stage are shown. The field firstStageData is overwritten
    /// only when a stage was found.
    /// </summary>
    protected void InstantiateMusicList(int displayDifficulty,Dictionary<int, List<MstStageData>> unlockedStageDict, MstStageData firstStageData = null)
    {
        InitScrollView();
        this.unlockedStageDict = unlockedStageDict;

        Dictionary<int, List<MstStageData>> makeStageDict = new Dictionary<int, List<MstStageData>>();
        foreach (KeyValuePair<int, List<MstStageData>> obj in unlockedStageDict)
        {
            // 選択できる曲からリストを作る
            int groupKey = obj.Key;
            List<MstStageData> stageList = obj.Value;

            bool isMakeDispKey = false;
            foreach (MstStageData stageData in stageList)
            {
                if (firstStageData == null)
                {
                    // イベントの再表示の場合
                    firstStageData = stageData;
                }

                if(displayDifficulty <= 0 ){
                    displayDifficulty = firstStageData.difficulty_label;
                }

                if (stageData.difficulty_label == displayDifficulty)
                {
                    isMakeDispKey = true;
                }
            }

            if (isMakeDispKey == false)
            {
                continue;
            }
            makeStageDict.Add(groupKey, stageList);
        }

        if (firstStageData != null)
        {
            this.firstStageData = firstStageData;
        }

        MakeMusicSelectData(makeStageDict);
        UpdateMusicInfo();
    }

    // 選択できるステージグループのリスト作り
    // マスターから選択できるステージを取得して、MusicSelect_Listを作る
    // ボタンのdestroyし生成
    void MakeMusicSelectData(Dictionary<int, List<MstStageData>> makeStageDict)
    {
        // Previously shown entries are hidden first; only the groups in makeStageDict are
        // reconfigured below, so groups that dropped out of the filter stay hidden.
        if (dispGroupDataViewList != null)
        {
            foreach (KeyValuePair<int, StageGroupDataView> item in dispGroupDataViewList)
            {
                item.Value.SetActive(false);
            }
        }
        else
        {
            dispGroupDataViewList = new Dictionary<int, StageGroupDataView>();
        }

        {
            List<StageGroupDataView> unsortedList = new List<StageGroupDataView>();
            foreach (KeyValuePair<int, List<MstStageData>> obj in makeStageDict)
            {
                StageGroupDataView dataView;
                int groupKey = obj.Key;

                if (dispGroupDataViewList.ContainsKey(groupKey))
                {
                    dataView = dispGroupDataViewList[groupKey];
                }
                else
                {
                    dataView = InstantiateTargetStageGroupDataView(groupKey);
                }

                MakeMusicSelectDataView(ref dataView, groupKey, obj.Value);

                dispGroupDataViewList[groupKey] = dataView;
                unsortedList.Add(dataView);

                // Each entry's collider selection state is cleared so no entry keeps a highlighted
                // state from the previous build.
                ObjectCollider2D oc = dataView.GetComponent<ObjectCollider2D>();
                if (oc != null)
                {
                    oc.OnSelected(false);
                }
            }

            // 出力ソートを行う必要あり
            List<StageGroupDataView> groupList = new List<StageGroupDataView>();

            sortedGroupIdList.Clear();
            // OrderBy is stable, so entries with equal sort_no keep the dictionary enumeration
            // order. sortedGroupIdList is rebuilt in the same pass and matches the list order.
            foreach(var item in unsortedList.OrderBy(a=>a.mstStageGroupData.sort_no)){
                groupList.Add(item);
                sortedGroupIdList.Add(item.mstStageGroupData.stage_group_id);
            }

            SetTransitionerList(groupList);

            SetDataViewPosition(groupList);
        }
    }

    protected StageGroupDataView InstantiateTargetStageGroupDataView(int groupId)
    {
        // Each new entry is loaded under parentSelectMusic and named with its group id.
        StageGroupDataView dataView = PrefabBehaviour.Load<StageGroupDataView>(prefabSelectMusic, parentSelectMusic, string.Format("{0}", groupId));
        return dataView;
    }

    protected virtual void MakeMusicSelectDataView(ref StageGroupDataView dataView, int groupId, List<MstStageData> stageList)
    {
        // マスターから、stageGroupIdをそのまま指定
        MstStageGroupData stageGroupData = GetStageGroupData(groupId);

        // unlockStageは必要無いが引数が必須。
        dataView.InitStageGroupDataView(stageGroupData, stageList, 1);
        dataView.ViewWillApper();
        dataView.ActivateDataView(false);
    }

    protected void SetTransitionerList(List<StageGroupDataView> dataViewList)
    {

        if (_transitionerList == null)
        {
            return;
        }
        // The transitioner's list is reset before the sorted entries are added, so it animates the
        // current entries in display order.
        _transitionerList.ResetMoveActive();
        for (int i = 0; i < dataViewList.Count; i++)
        {
            _transitionerList.leftObjects.Add(dataViewList[i].gameObject);
        }

    }

    /// <summary>
    /// set data view position
    /// </summary>
    /// <param name="dataViewList"></param>
    protected virtual void SetDataViewPosition(List<StageGroupDataView> dataViewList )
    {
        // index counts from 1 while activeIndex is 0-based. With listHeight 110 and activeIndex 2,
        // the entry at i = 1 lands at y 0, i = 0 at y 110 and i = 2 at y -110.
        int index = 1;
        int activeIndex = GetActiveStageIndex(dataViewList);

        for (int i = 0; i < dataViewList.Count; i++)
        {
            Vector3 tempPosition = dataViewList[i].transform.localPosition;
            tempPosition.x = 0;
            tempPosition.y = (index - activeIndex) * -listHeight;
            dataViewList[i].transform.localPosition = tempPosition;
            index++;
        }
    }

    /// <summary>
    /// Returns the position in dataViewList of the group holding firstStageData, taking the last
    /// match; returns 0 when firstStageData or dispGroupDataViewList is null, or when no group
    /// matches.
    /// </summary>
    protected int GetActiveStageIndex(List<StageGroupDataView> dataViewList)
    {
        if (firstStageData == null)
        {
            return 0;
        }

        if (dispGroupDataViewList == null)
        {
            return 0;
        }

        int stage_index = 0;
        int index = 0;
        foreach (var item in dataViewList)
        {
            if (item.mstStageGroupData.stage_group_id == firstStageData.stage_group_id)
            {
                stage_index = index;
            }
            index++;
        }
        return stage_index;
    }

    protected void UpdateMusicInfo()
    {
        // Hides the cover that UpdateCenterItem shows when the centred entry changes, then refills
        // the detail view and switches the music.
        UtilComponent.SetActive(objRightCover, false);
        
        DisplayTargetStageGroupInfo();

        if (selectStageGroup != null)
        {
            ChangeBGM(selectStageGroup);
        }
    }

    protected virtual void DisplayTargetStageGroupInfo()
    {
        if (stageGroupDataView == null)
        {
            // The detail view is loaded once, on first use, under parentMusicDataView and reused
            // afterwards.
            stageGroupDataView = PrefabBehaviour.Load<StageGroupDataView>(prefabMusicDataView, parentMusicDataView.transform, null);
        }

        if (centerObject == null)
        {
            return;
        }

        StageGroupDataView dataView = centerObject.GetComponent<StageGroupDataView>();
        if (dataView == null)
        {
            return;
        }

        selectStageGroup = dataView.mstStageGroupData;

        List<MstStageData> unlockedStages = dataView.unlockedStages;

        // A lastSelectDifficulty of 0 (nothing chosen yet) opens the detail view at difficulty 1.
        int difficult = lastSelectDifficulty == 0 ? 1 : lastSelectDifficulty;
        UpdateTargetDataview(selectStageGroup, unlockedStages, difficult, ChangeDifficult);

    }

    protected virtual void UpdateTargetDataview(MstStageGroupData selectStageGroupData, List<MstStageData> unlockedStages, int difficult, System.Func<MstStageData, bool> changeDifficult)
    {
        if (selectStageGroupData != null)
        {
            stageGroupDataView.InitSageSelect(selectStageGroupData, unlockedStages, changeDifficult, difficult, null, 1);
            // Records the shown group so ChangeDifficult can tell whether a pick belongs to a
            // different group.
            preSelectStageGroupID = selectStageGroupData.stage_group_id;
        }
        stageGroupDataView.ViewWillApper();
    }

    /// <summary>
    /// Callback for a stage picked in the detail view. The sound plays when the group or the
    /// difficulty differs. A difficulty change rebuilds the list with lastSelectDifficulty, which
    /// holds the new label only when the group is unchanged. Returns true when the background
    /// switched or recolouring started; on the early return it returns whether the group changed.
    /// </summary>
    protected virtual bool ChangeDifficult(MstStageData stageData)
    {
        int newselectStageGroupID = stageData.stage_group_id;

        int newIcon = GetStageGroupData(stageData.stage_group_id).stage_background_id;
        int newDifficult = stageData.difficulty_label;

        // 違うかどうか
        bool isChangeStageGroupId = newselectStageGroupID != preSelectStageGroupID;
        // Compared with lastSelectDifficulty before the assignment below can update it.
        bool isChangeDifficult = newDifficult != lastSelectDifficulty;
        // True when both the background id and the difficulty label are the same as last time. In that
        // case the method returns before any background change or recolouring coroutine runs.
        bool isChangeBackground = newIcon == preBackGroundID && newDifficult == preDifficultyLabel;

        if (isChangeStageGroupId == false)
        {
            lastSelectDifficulty = newDifficult;
        }
        if (isChangeDifficult || isChangeStageGroupId)
        {
            PlaySe(seDifficultChange);
        }

        if (isChangeDifficult)
        {
            InstantiateMusicList(lastSelectDifficulty, unlockedStageDict, stageData);
        }

        if (isChangeStageGroupId)
        {
            DisplayChangedStage(stageData);
        }

        if (backGroundImage == null && targetStageGroupDataView !=null)
        {
            SetGroupDataViewColor(targetStageGroupDataView, newDifficult);
        }

        if (isChangeBackground)
        {
            return isChangeStageGroupId;
        }

        if(backGroundImage==null){
            preDifficultyLabel = newDifficult;
            // Without a background image, every pick that passes the early return recolours the
            // list.
            StartCoroutine(ChangeMusicInfoDifficulty(newDifficult, newselectStageGroupID));
            return true;
        }

        // When a background image exists, it is switched only on a group change or when its state
        // is NONE. Otherwise false is returned and preBackGroundID and preDifficultyLabel stay
        // unchanged.
        if (isChangeStageGroupId || backGroundImage.state == LiveBackGroundImage.STATE.NONE)
        {
            backGroundImage.ChangeBackGroundImage(newIcon, newDifficult);
            preBackGroundID = newIcon;
            preDifficultyLabel = newDifficult;

            // 選択曲を受け取る
            StartCoroutine(ChangeMusicInfoDifficulty(newDifficult, newselectStageGroupID));

            if (targetStageGroupDataView != null)
            {
                SetGroupDataViewColor(targetStageGroupDataView, newDifficult);
            }

            return true;
        }
        return false;
    }

    protected virtual void DisplayChangedStage(MstStageData stageData)
    {
    }

    /// <summary>
    /// 滑らかに楽曲難易度更新する
    /// </summary>
    protected IEnumerator ChangeMusicInfoDifficulty(int difficulty_label, int stageGroupId)
    {
        // Starts at the given group's position in the sorted list and visits each group once, one
        // per frame, wrapping to the start. With four groups and the target at index 2, the order
        // is 2, 3, 0, 1.
        int index = sortedGroupIdList.IndexOf(stageGroupId);
        for (int count = 0; count < sortedGroupIdList.Count; count++)
        {
            int groupKey = sortedGroupIdList[index];
            IDictionary<int, MstStageData> dicStage = GetDictStage(groupKey);

            bool isFound = false;

            // Walks a copy of the keys; the first stage whose label matches becomes the entry's
            // selected stage, otherwise the entry is only recoloured to that difficulty.
            var stageKeyList = new List<int>(dicStage.Keys);
            foreach (var key in stageKeyList)
            {
                if (dicStage[key].difficulty_label == difficulty_label)
                {
                    dispGroupDataViewList[groupKey].SetSelectStage(dicStage[key]);
                    isFound = true;
                    break;
                }
            }

            if (isFound == false)
            {
                dispGroupDataViewList[groupKey].SetDifficultColor(difficulty_label);
            }

            if (++index == sortedGroupIdList.Count)
            {
                index = 0;
            }
            yield return null;
        }
    }

    protected void ChangeBGM(MstStageGroupData stageGroup)
    {
        if (baseLivePageCtrl != null){
            baseLivePageCtrl.PlayBGM(stageGroup.music_id);
        }

        ChangeAttribute(stageGroup);

        // Ends the processing state raised in UpdateCenterItem when the centred entry changed, so
        // that increment is paired with this decrement once the new group's music and attributes
        // are set.
        if (isProcess)
        {
            ProcessDecrement();
        }
    }

    protected virtual void ChangeAttribute(MstStageGroupData stageGroup)
    {
        attributeDataView.Init(stageGroup, true, null);
    }

    void SetGroupDataViewColor(StageGroupDataView dataView, int difficulty_label)
    {
        dataView.SetDifficultColor(difficulty_label);
    }

    protected MstStageData GetSelectStageData()
    {
        MstStageData stageData = stageGroupDataView.selectStageData;
        return stageData;
    }

    // 所持キャラ数が上限を超えているか（超えている場合はライブに進めない）
    protected bool CheckOverCharaMax() { return Cache.user.isOverCharaCount; }

    /// <summary>
    /// transitioner
    /// </summary>
    protected virtual void TransitionerSetMoveActive(ObjectTransitioner tran)
    {
        if (tran == null)
        {
            return;
        }
        tran.SetMoveActive();
    }

    protected virtual void Update()
    {
        UpdateCenterItem();
        if (stageGroupDataView != null)
        {
            stageGroupDataView.UpdateHpLabelColor();
        }
    }

    /// <summary>
    /// update center item
    /// </summary>
    void UpdateCenterItem()
    {
        //  http://stackoverflow.com/questions/34209762/how-to-detect-an-object-stopping-in-a-dragpanel-ngui
        if (AppMgrs.page.isProcess){
            return;
        }

        GameObject tempObject = objectSelectTarget.targetObject;

        {
            if (centerOnChild.transform.position != preCeneterPos)
            {
                preCeneterPos = centerOnChild.transform.position;
                stopTime = 0;
            }
            else
            {
                stopTime += Time.deltaTime;
            }
        }

        if (tempObject != null && tempObject != centerObject)
        {
            // The right pane is covered from the moment the centre changes until UpdateMusicInfo
            // runs.
            UtilComponent.SetActive(objRightCover, true);

            // 初期のPushDrugなどによるUpdateは弾く
            if (!isProcess && !isFirst)
            {
                ProcessIncrement();
            }
            centerObject = tempObject;

            // Played after a 0.4 second delay rather than the default 0.2.
            PlaySe(seMusicChange, 0.4f);

            if (targetStageGroupDataView != null)
            {
                MstStageGroupData preStageGroup = targetStageGroupDataView.mstStageGroupData;

                // This local shadows the detail-view field of the same name and refers to the
                // newly centred list entry.
                StageGroupDataView stageGroupDataView = centerObject.GetComponent<StageGroupDataView>();
                if (stageGroupDataView != null)
                {
                    MstStageGroupData stageGroup = stageGroupDataView.mstStageGroupData;
                    // Re-centring the group already shown in the target view removes the cover,
                    // ends the processing state and skips the refresh.
                    if (preStageGroup != null && stageGroup != null && preStageGroup.stage_group_id == stageGroup.stage_group_id)
                    {
                        UtilComponent.SetActive(objRightCover, false);
                        if (isProcess)
                        {
                            ProcessDecrement();
                        }
                        return;
                    }
                    InitTargetStageGroupDataView(stageGroupDataView.mstStageGroupData);
                }
            }

            if (isFirst)
            {
                UpdateMusicInfo();
                isFirst = false;
            }
            else if (lineEffect != null)
            {
                // After the first change, the refresh is deferred until the line effect finishes
                // moving; the sub-effects start at the same time without a callback.
                EventDelegate onFinished = new EventDelegate(UpdateMusicInfo);
                lineEffect.MoveStart(onFinished);

                foreach (MoveToTarget target in lineSubEffects)
                {
                    target.MoveStart();
                }
            }
            else
            {
                UpdateMusicInfo();
            }
        }
    }

    protected virtual void InitTargetStageGroupDataView(MstStageGroupData stageGroupData)
    {
        // Expects the group id to be a key of unlockedStageDict.
        targetStageGroupDataView.InitStageGroupDataView(stageGroupData, unlockedStageDict[stageGroupData.stage_group_id], 1);
        targetStageGroupDataView.ActivateDataView(true);
    }

    /// <summary>
    /// The sound is delayed by waitTime and skipped when either the audio source or the clip is
    /// missing.
    /// </summary>
    protected void PlaySe(AudioClip clip, float waitTime = 0.2f)
    {
        if (seAudioSource == null || clip == null)
        {
            return;
        }
        StartCoroutine(PlaySeIE(clip, waitTime));
    }

    IEnumerator PlaySeIE(AudioClip clip, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The volume is read from the options when the sound plays, not when it is requested.
        seAudioSource.volume = Cache.kvsOption.seVolume;
        seAudioSource.PlayOneShot(clip);
    }

    protected override void ViewActionWillDisappear()
    {
        if (activateAnimator != null)
        {
            activateAnimator.SetBool(boolKeyActivate, false);
        }

        ViewDidDisappear();
    }

    public void OnPushChallenge()
    {
        // Does nothing until the detail view has a selected stage; otherwise looks up cached
        // challenge results by stage id, passing null when there are none.
        if (stageGroupDataView.selectStageData == null)
        {
            return;
        }
        ChallengeClearApiData challengeData = null;
        if (Cache.user.challengeData.ContainsKey(stageGroupDataView.selectStageData.stage_id))
        {
            challengeData = Cache.user.challengeData[stageGroupDataView.selectStageData.stage_id];
        }

        LoadChallengeModal(challengeData);
    }

    protected virtual void LoadChallengeModal(ChallengeClearApiData challengeData)
    {
        // The dialog opens only for stages flagged as challenge data, as a normal-kind live.
        if (stageGroupDataView.selectStageData.IsChallengeData)
        {
            DialogManager.Show<LiveChallengeDialogController>(false).SetData(new LiveChallengeData(APP_DEFINE.LIVE.STAGE_KIND.NORMAL, stageGroupDataView.selectStageData, challengeData));
        }
    }

    public void OnDisplayDropProbability(bool isPurinRash)
    {
    }
}
