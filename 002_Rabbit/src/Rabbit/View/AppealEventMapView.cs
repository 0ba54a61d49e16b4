/*
 * One map node on the appeal event screen. InitMap stores the map id and sets the stage icon,
 * badge, read-story button and name from AppealEventTopUIData. UpdateMapObj later refreshes the
 * icon, badge and button. PlayOpenAnimation performs that refresh partway through the open
 * animation and then passes the map id to a callback. The tap handlers forward _mapId to whatever
 * has subscribed to the events.
 */
using System;
using UnityEngine;
using Rabbit.Data;
using static APP_DEFINE;

namespace Rabbit.View {
public class AppealEventMapView : BaseDataView {
	[SerializeField]
	UILabel _mapName;
	[SerializeField]
	EventStageIcon _stageIcon;
	[SerializeField]
	private AppealEventBadge _badge;
	[SerializeField]
	GameObject _readStoryButton;
	[SerializeField]
	EventClearAnimController _openAnimCtrl;
    [SerializeField]
    Animator _mapAnim;
    [SerializeField]
    string _strHitBulletTrigger = "HitBullet";

    /// <summary>
    /// マップタップした時に呼ぶコールバック
    /// </summary>
    public event Action<int> _tapMapButtonAction;

    /// <summary>
    /// 読むボタンをタップした時に呼ぶコールバック
    /// </summary>
    public event Action<int> _tapStoryButtonAction;

    /// <summary>
    /// アニメーションが終了した事を通知するコールバック
    /// </summary>
    public event Action _openAnimEndAction;

    //保持データ
	public int _mapId { get; private set; }
	
    /// <summary>
    /// Must run before the other members, since they all key their lookups on the _mapId stored
    /// here.
    /// </summary>
    internal void InitMap(AppealEventTopUIData apiData, int mapId) {
        _mapId = mapId;

        EVENT_MAP_PICT_TYPE type = apiData.GetMapPictType(mapId);
        _stageIcon.SwitchIcon(type);
        _badge.SetBadge(apiData, mapId);

        InitReadStoryButton(apiData.IsAppearReadStoryButton(_mapId));

        string mapName = apiData.GetMapName(mapId);
        UtilComponent.SetLabel(_mapName, mapName);
    }

    private void InitReadStoryButton(bool isAppearReadStoryButton) {
        UtilComponent.SetActive(_readStoryButton, isAppearReadStoryButton);
    }

    /// <summary>
    /// With an open-animation controller, the refresh runs as its mid action and the callback as
    /// its end action. Without one, both run immediately in that order.
    /// </summary>
    internal void PlayOpenAnimation(AppealEventTopUIData uiData, Action<int> endCallBack = null) {
        if (_openAnimCtrl != null) {
            _openAnimCtrl.Init(false, true,
                midAction: () => {
                    UpdateMapObj(uiData);
                },
                endAction: () => {
                    if (endCallBack != null) {
                        endCallBack(this._mapId);
                    }
                }
            );
        } else {
            UpdateMapObj(uiData);
            if (endCallBack != null) {
                endCallBack(this._mapId);
            }
        }
    }

    public void UpdateMapObj(AppealEventTopUIData uiData) {
        // The badge is rebuilt only if its type changed, while the icon and story button are
        // always re-evaluated.
        _badge.UpdateBadgeObj(uiData, this._mapId);
        _stageIcon.UpdateIcon(uiData.GetMapPictType(this._mapId));
        InitReadStoryButton(uiData.IsAppearReadStoryButton(_mapId));
    }

    public void OnTapMap() {
        // Subscribers receive this node's map id to identify which map was tapped.
        _tapMapButtonAction(this._mapId);
    }

    public void OnTapReadStory() {
        _tapStoryButtonAction(this._mapId);
    }

    /// <summary>
    /// Without an Animator this is a no-op; otherwise the trigger named by _strHitBulletTrigger is
    /// set.
    /// </summary>
    public void PlayHitBullet() {
        if (_mapAnim == null) { return; }
        _mapAnim.SetTrigger(_strHitBulletTrigger);
    }


    /// <summary>
    /// Only the badge has a replayable animation, so replay is delegated to it.
    /// </summary>
    public void ReplayAnim() {
        _badge.ReplayAnim();
    }
}
} //namespace Rabbit
