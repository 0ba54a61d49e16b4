/*
 * Result screen for an appeal-event live: it shows the stage, the rank and a point breakdown, then
 * animates the points as a chain of count-ups. InitEventDataView must run first to store the
 * result data and set the start values. ViewActionWillApper then fires the StartResult trigger,
 * and AnimEventStartCountUp begins the chain. Each count-up's completion starts the next one:
 * base, skill bonus (with its own animation when nonzero), combo bonus, earned points, then total.
 * Taps skip the running step; after the end, a tap opens the reward modals, then the map-open
 * modals, before the end callback runs.
 */
using UnityEngine;

public class AppealEventResultDataView : BaseDataView
{
    [SerializeField] private Animator _openAnimator;
    [SerializeField] private GameImageView _backGroundImage;
    [SerializeField] private GameImageView _titleImage;
    
    [SerializeField] private UILabel _stageName;
    [SerializeField] private EventStageDataView _stageDataView;
    
    [SerializeField] private Texture[] _rankTextures;
    [SerializeField] private UITexture _spRank;
    [SerializeField] private string _appealPointFormat;
    [SerializeField] private CountUpLabel _baseAppealPoint;
    [SerializeField] private CountUpLabel _skillBonusPoint;
    [SerializeField] private CountUpLabel _comboBonusPoint;
    [SerializeField] private CountUpLabel _getAppealPoint;
    [SerializeField] private CountUpLabel _totalAppealPoint;
    [SerializeField] private GameObject _tapScreenImage;

    private PlayResultEventApiData _eventApiData;

    private System.Action _endEvent;
    private bool _isEndResult = false;

    /// <summary>
    /// Label whose count-up is running, so a tap can skip it; it is set to null once the total
    /// finishes.
    /// </summary>
    private CountUpLabel _inActionLabel = null;

    /// <summary>
    /// True from the ActionSkillBonus trigger until the skill count-up completes or a tap skips it.
    /// </summary>
    private bool _isSkillAnim = false;
    /// <summary>
    /// _getPoint is the sum of the three point parts, and _prevPoint is the total before this live.
    /// </summary>
    private int _getPoint = 0;
    private int _prevPoint = 0;


    protected override void ViewActionWillApper()
    {
        StartResult();
        ViewDidApper();
    }

    public void InitEventDataView(PlayResultApiData resultApiData,
                                  MstEventStageData stageData,
                                  System.Action endEvent) {
        this._endEvent = endEvent;
        this._eventApiData = resultApiData.eventResult;

        string stageName = Cache.mst.eventStageGroup[stageData.stage_group_id].stageName;
        UtilComponent.SetLabel(_stageName, stageName);

        _stageDataView.Init(stageData, true);

        int rankIndex = resultApiData.gradeIdx;
        // gradeIdx indexes _rankTextures directly, so it must lie within the array.
        this._spRank.mainTexture = _rankTextures[rankIndex];

        var basePoint = this._eventApiData.appealPoint;
        var skillBonusPoint = this._eventApiData.skillAppealPoint;
        var comboBonusPoint = this._eventApiData.comboBonusAppealPoint;
        this._getPoint = basePoint + skillBonusPoint + comboBonusPoint;
        int totalAppealPoint = this._eventApiData.totalAppealPoint;
        // Example: base 100, skill 20 and combo 30 give _getPoint 150; with a total of 1000,
        // _prevPoint is 850, and the total label later counts from 850 to 1000.
        this._prevPoint = totalAppealPoint - this._getPoint;

        this._baseAppealPoint.countUpLabel.text = 0.ToString();
        this._skillBonusPoint.countUpLabel.text = 0.ToString();
        this._comboBonusPoint.countUpLabel.text = 0.ToString();
        this._getAppealPoint.countUpLabel.text = 0.ToString();
        // The total label starts at the previous total, formatted with _appealPointFormat, while
        // the other labels start at 0.
        this._totalAppealPoint.countUpLabel.text = string.Format(this._appealPointFormat, this._prevPoint);

        this._backGroundImage.LoadImageName ( string.Format ( APP_DEFINE.FILE.EVENT.IMAGE_PATHS [APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_BACK_MAIN], stageData.eventId ),false );

        this._titleImage.LoadImageName ( string.Format ( APP_DEFINE.FILE.EVENT.IMAGE_PATHS [APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_TITLE], stageData.eventId ),false );

        // The tap prompt stays hidden until the total count-up ends.
        UtilComponent.SetActive(_tapScreenImage, false);
    }

    public void StartResult()
    {
        _openAnimator.SetTrigger("StartResult");
    }
    public void AnimEventStartCountUp()
    {
        CountUpBasePoint();
    }

    private void CountUpBasePoint()
    {
        var target = this._baseAppealPoint;

        var point = this._eventApiData.appealPoint;
        StartCountUp(target, 0, point, StartSkillBonusAnim);
    }

    private void StartSkillBonusAnim()
    {
        // A zero skill bonus skips its animation and count-up and moves straight to the combo
        // count-up.
        if (this._eventApiData.skillAppealPoint == 0)
        {
            CountUpComboBonusPoint();
        }
        else
        {
            this._isSkillAnim = true;
            _openAnimator.SetTrigger("ActionSkillBonus");
        }
    }

    private void AnimEventCountUpSkillBonus()
    {
        var target = this._skillBonusPoint;

        var point = this._eventApiData.skillAppealPoint;
        StartCountUp(target, 0, point, () =>
        {
            _isSkillAnim = false;
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CHARA_CARD_SHINE);
            CountUpComboBonusPoint();
        });
    }

    private void CountUpComboBonusPoint()
    {
        var target = this._comboBonusPoint;

        var point = this._eventApiData.comboBonusAppealPoint;
        StartCountUp(target, 0, point, CountUpGetPoint);
    }

    private void CountUpGetPoint()
    {
        var target = this._getAppealPoint;

        StartCountUp(target, 0, this._getPoint, CountUpTotalPoint);
    }

    private void CountUpTotalPoint()
    {
        var target = this._totalAppealPoint;
        int endPoint = this._eventApiData.totalAppealPoint;

        // The total counts up from the previous total, not from zero.
        StartCountUp(target, this._prevPoint, endPoint, () =>
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.EVENT_BINGO_LINE);
            UtilComponent.SetActive(_tapScreenImage, true);
            _isEndResult = true;
            _inActionLabel = null;
        });
    }

    private void StartCountUp(CountUpLabel label, int start, int end, System.Action action)
    {
        // Each step replaces _inActionLabel, so a tap only skips the current count-up.
        label.InitCountUp(start, end, action);
        this._inActionLabel = label;
    }

    public void OnTapScreen()
    {
        if (this._isEndResult)
        {
            // isProcess keeps a second tap from starting the modal chain twice; the counter is
            // released in EndResult.
            if (isProcess) {
                return;
            }
            ProcessIncrement();

            DisplayEventRewardModal(0);
            return;
        }

        if (this._isSkillAnim)
        {
            this._isSkillAnim = false;
            // Skipping the skill animation sets the skill label straight to its final value, with
            // equal start and end and a null callback. The combo count-up is therefore started
            // here directly.
            _openAnimator.SetTrigger("SkipAnim");

            var point = this._eventApiData.skillAppealPoint;
            this._skillBonusPoint.InitCountUp(point, point, null);
            CountUpComboBonusPoint();
            
            return;
        }

        if (this._inActionLabel != null)
        {
            _inActionLabel.SkipCountUp();
            return;
        }

        return;
    }

    private void DisplayEventRewardModal(int index) {
        // Reward modals are shown one at a time, and OK or cancel shows the next index. Past the
        // end, the list is cleared and the map-open chain starts at index 0.
        if (index >= _eventApiData.getEventRewardData.Count) {
            _eventApiData.getEventRewardData.Clear();
            // The check button is offered only when exactly one map was opened.
            var isViewCheckButton = _eventApiData.openMapIds.Count == 1;
            DisplayOpenMapModal(0, isViewCheckButton);
            return;
        }

        var displayOption = new EventGetResultItemModalDisplayOption(_eventApiData.getEventRewardData[index]);
        var action = new ModalBtnOption("OK", APP_DEFINE.SE_ID.DONE, 
            (_mdlOpt) => {
                DisplayEventRewardModal(index + 1);
        });
        displayOption.action[BTN_TYPE.DONE] = action;
        displayOption.action[BTN_TYPE.CANCEL] = action;

        AppMgrs.scene.ShowModal(displayOption, false);
    }

    private void DisplayOpenMapModal(int index, bool isViewCheckButton) {
        if (index >= _eventApiData.openMapIds.Count) {
            _eventApiData.openMapIds.Clear();
            EndResult();
            return;
        }

        // The event id comes from the stage that InitEventDataView passed to _stageDataView.
        var eventId = (_stageDataView.mstStageData as MstEventStageData).eventId;
        var mapId = _eventApiData.openMapIds[index];
        var mstMapData = Cache.mst.eventAppealMapData[eventId][mapId];
        
        // The first callback records this map as the next page target and ends the result at once,
        // skipping any remaining map modals. The second callback shows the next map modal.
        var displayOption = new AppealEventMapOpenModalDisplayOption(mstMapData,
            () =>
            {
                MusicInterface.Instance.SetAppealEventNextPageInfo(true, mstMapData.mapId);
                EndResult();
            },
            () =>
            {
                DisplayOpenMapModal((index + 1), isViewCheckButton);
            },
            isViewCheckButton);

        string assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
        string prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_MAP_OPEN_MODAL;
        AppMgrs.scene.ShowModalWithPrefab(displayOption, assetName, prefabName, true, false);
    }
    
    private void EndResult() {
        // The counter taken in OnTapScreen is released only when processing is flagged.
        if (isProcess) {
            ProcessDecrement();
        }
        _eventApiData.openMapIds.Clear();
        _endEvent();
    }
}
