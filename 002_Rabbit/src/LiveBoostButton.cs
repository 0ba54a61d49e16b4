/*
 * Cycles an event's live boost between off and each cost ratio listed for that event, and keeps
 * the choice per event in the user key-value cache. Init restores the saved ratio and hides the
 * button when the event has no ratios. OnTap shows the event's sub-tutorial once, advances the
 * choice, saves it and calls the tap callback. Ratio falls back to 1 when the boost is off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Rabbit.Model;

public class LiveBoostButton : PrefabBehaviour
{
    [SerializeField]
    private UISprite _sprite;
    [SerializeField]
    private UILabel _label;

    public MstEventCostRatioData CurrentRatio
    {
        get
        {
            MstEventCostRatioData ratioData = null;
            // An index of -1 means the boost is off, so both CurrentRatio and Ratio report no
            // boost.
            if (_currentIndex > -1)
            {
                ratioData = _costRatioDataList[_currentIndex];
            }

            return ratioData;
        }
    }

    public int Ratio
    {
        get
        {
            var ratio = (CurrentRatio != null) ? CurrentRatio.Ratio : 1;
            return ratio;
        }
    }

    private int _eventId;
    private List<MstEventCostRatioData> _costRatioDataList;
    private int _currentIndex = -1;

    private IEventSubTutorialModel _eventSubTutorialModel;
    private Action<List<MstSubTutorialData>> _callSubTutorial;

    private Action _tapCallback;

    public void Init(int eventId, Action<List<MstSubTutorialData>> callSubTutorial, Action tapCallback)
    {
        _eventId = eventId;
        _costRatioDataList = Cache.mst.GetEventCostRatioDataList(eventId);
        _tapCallback = tapCallback;
        _callSubTutorial = callSubTutorial;

        _eventSubTutorialModel = new EventSubTutorialModel(eventId, APP_DEFINE.EVENT.PANEL_ID.MUSIC_SELECT);

        if (_costRatioDataList.Count > 0)
        {
            // A saved id that is missing from the master data, or not in this event's list, gives
            // IndexOf -1, so the button starts off.
            int ratioId = Cache.kvsUser.GetEventCostRatioId(eventId);

            var ratioData = (Cache.mst.eventCostRatioData.ContainsKey(ratioId)) ?
                Cache.mst.eventCostRatioData[ratioId] : null;

            int currentIndex = -1;
            if (ratioData != null)
            {
                currentIndex = _costRatioDataList.IndexOf(ratioData);
            }

            _currentIndex = currentIndex;

            SetButton(CurrentRatio);
            this.SafeActive(true);
        }
        else
        {
            this.SafeActive(false);
        }
    }

    private void CallSubTutorial()
    {
        // Once the target event's tutorial has been seen, it returns early. Otherwise it saves
        // that the tutorial was seen before passing the first tutorial list to the caller, so it
        // appears only once.
        if (_eventSubTutorialModel.IsLookedTargetEvent())
        {
            return;
        }

        _eventSubTutorialModel.SaveSubTutorialData();
        var subTutorial = _eventSubTutorialModel.GetSubTutorialList(1);
        _callSubTutorial(subTutorial);
    }

    public void OnTap()
    {
		if (IsProcess(true, true, true, true)) {
			return;
		}

        CallSubTutorial();

        // Steps through off and then every ratio: with 3 ratios the index goes -1, 0, 1, 2 and
        // back to -1.
        _currentIndex = (_currentIndex != _costRatioDataList.Count - 1) ? _currentIndex + 1 : -1;

        SetButton(CurrentRatio);

        // Off is stored as -1, which Init later fails to find and so restores as off.
        int ratioId = (CurrentRatio != null) ? CurrentRatio.EventCostRatioId : -1;

        Cache.kvsUser.SetEventCostRatioId(_eventId, ratioId);

        _tapCallback();
    }

    private void SetButton(MstEventCostRatioData ratioData)
    {
        if (ratioData == null)
        {
            UtilComponent.SetSprite(_sprite, "btn_gray");
            UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.LIVE_BOOST_OFF);
        }
        else
        {
            UtilComponent.SetSprite(_sprite, "btn_red");
            UtilComponent.SetLabel(_label, string.Format(MST_MESSAGE.LIVE.LIVE_BOOST_RATIO, ratioData.Ratio));
        }

        // Marks both widgets changed so the new sprite and text are redrawn.
        _sprite.MarkAsChanged();
        _label.MarkAsChanged();
    }
}
