/*
 * Draws the mission event top: each area view is set up by area number, then a coroutine plays the
 * results of the last visit in a fixed order. Clear-reward modals, area clear animations and the
 * all-clear animation and rewards come first, then area open animations, then the story-open
 * modal, each waiting on isModalOpen, the area views' isProcess flags or the asset bundle loader.
 * Two serialized flags move the clear-reward and story-open modals ahead of the clear animations.
 * Tap handlers return early while isProcess or IsProcess reports work under way.
 */
using Rabbit.Utils.Event;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionEventTopSubViewer : MissionEventSubViewerBase
{
    /// <summary>
    /// Indexed by area number minus one, so areaNo 1 maps to index 0; the list needs an entry for
    /// every area number in the event's area table.
    /// </summary>
    public List<MissionEventAreaDataView> missionEventAreaDataViewList;

    public EventSpecialStoryDataView storyDataView;

    /// <summary>
    /// When null, the all-clear animation is skipped and only the all-clear reward modal is shown.
    /// </summary>
    public EventClearAnimController clearAnimCtrl;

    /// <summary>
    /// When set, a tap on a locked area runs Done on the area's own EventDialogButtonComponent
    /// instead of showing the message dialog.
    /// </summary>
    [SerializeField]
    bool useOriginalDialog;

    /// <summary>
    /// When set, area clear rewards are shown before the clear animations and the list is then
    /// emptied, so the reward modal after the animations gets an empty list.
    /// </summary>
    [SerializeField]
    bool isFirstOutClearRewardDialog;

    /// <summary>
    /// When set and the event is not all clear, the story-open modal is shown during the clear
    /// phase instead of after the open animations.
    /// </summary>
    [SerializeField]
    bool isFirstOutStoryOpenDialog;

    public override void Init( int eventId, MissionEventTopApiData topApiData = null )
    {
        base.Init( eventId, topApiData );
        // エリアチップはエリアNo順（エリアNo 1 が先頭）
        foreach ( var mAreaData in Cache.mst.eventMissionAreaData[eventId].Values )
        {
            missionEventAreaDataViewList[mAreaData.areaNo - 1].Init( mAreaData, topApiData, mAreaData.areaNo - 1 );
        }
    }

    #region ストラテジメソッド

    /// <summary> Topアニメーション開始処理メソッド </summary>
    public void StartAnimation( List<int> openStoryIds )
    {
        StartCoroutine( StratAnimation( openStoryIds ) );
    }
    #endregion ストラテジメソッド

    /// <summary> Topアニメーション開始処理の本体 </summary>
    IEnumerator StratAnimation( List<int> openStoryIds )
    {
        // isPlayAnimation stays true from the start of the clear phase until every modal has
        // closed and the clear flags are reset.
        isPlayAnimation = true;

        yield return StartCoroutine( AnimEventAreaClear( openStoryIds ) );
        yield return StartCoroutine( AnimEventAreaOpen() );

        // Shows the story-open modal here unless the clear phase already did, which happens only
        // with isFirstOutStoryOpenDialog set and the event not all clear.
        if ( topApiData.isAllClear || ! isFirstOutStoryOpenDialog )
        {
            // Story ids from the server response take precedence; the ids passed in are used only
            // when the response has none.
            if ( topApiData.openStoryIds.Count > 0 )
            {
                this.isModalOpen = true;
                ShowOpenStoryModal( topApiData.openStoryIds, 0, () =>
                {
                    this.isModalOpen = false;
                } );
                while ( this.isModalOpen ) yield return null;
            } else if ( openStoryIds.Count > 0 )
            {
                this.isModalOpen = true;
                ShowOpenStoryModal( openStoryIds, 0, () =>
                {
                    this.isModalOpen = false;
                } );
                while ( this.isModalOpen ) yield return null;
            }
        }

        topApiData.ResetClearApiFlg();

        isPlayAnimation = false;
    }

    IEnumerator AnimEventAreaOpen()
    {
        if ( topApiData.openAreaIds.Count == 0 ) yield break;
        for ( int i = 0; i < missionEventAreaDataViewList.Count; i++ )
        {
            if ( topApiData.openAreaIds.Contains( missionEventAreaDataViewList[i].mAreaData.areaId ) )
                missionEventAreaDataViewList[i].PlayOpenAnimation();
        }
        while ( CheckIsPlayAnimChild() ) yield return null;
    }

    IEnumerator AnimEventAreaClear( List<int> openStoryIds )
    {
        // Nothing plays when no area was cleared, the event is not all clear and neither story
        // list has ids; the dialog prefab is then not loaded either.
        if ( topApiData.clearAreaIds.Count == 0 && ! topApiData.isAllClear && topApiData.openStoryIds.Count == 0 && openStoryIds.Count == 0 ) yield break;
        var isAllClear = topApiData.isAllClear;
        // dialogPrefab is set in the load callback; the reward modals below are created only after
        // a wait on AppMgrs.assettBndle.IsProcessing.
        AssetBundleManager.Instance.LoadPrefab( APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog( eventId ), UtilFile.GetPrefabName<MissionEventGetItemDialogController>(), ( GameObject prefab ) =>
        {
            dialogPrefab = prefab;
        }, true, APP_DEFINE.ACCESS.LOADER_TYPE.Normal );
        yield return null;
        List<ItemApiData> areaClearItemDatas = new List<ItemApiData>();
        for ( int i = 0; i < topApiData.clearAreaIds.Count; i++ )
        {
            // Rewards are collected in clearAreaIds order, e.g. ids 3 then 5 give area 3's rewards
            // followed by area 5's, all in one modal.
            areaClearItemDatas.AddRange( Cache.mst.eventMissionAreaData[eventId][topApiData.clearAreaIds[i]].clearReward );
        }
        if ( isFirstOutClearRewardDialog )
        {
            while ( AppMgrs.assettBndle.IsProcessing )
                yield return null;
            this.isModalOpen = true;
            CreateRewardModal( 0, areaClearItemDatas, dialogPrefab );
            while ( this.isModalOpen )
                yield return null;
            areaClearItemDatas.Clear();
        }
        if ( isFirstOutStoryOpenDialog && ! isAllClear )
        {
            if ( topApiData.openStoryIds.Count > 0 )
            {
                this.isModalOpen = true;
                ShowOpenStoryModal( topApiData.openStoryIds, 0, () =>
                {
                    this.isModalOpen = false;
                } );
            } else if ( openStoryIds.Count > 0 )
            {
                this.isModalOpen = true;
                ShowOpenStoryModal( openStoryIds, 0, () =>
                {
                    this.isModalOpen = false;
                } );
            }
            while ( this.isModalOpen )
                yield return null;
        }
        for ( int i = 0; i < missionEventAreaDataViewList.Count; i++ )
        {
            // Only areas whose id is in clearAreaIds play the clear animation; the wait below
            // covers every such area.
            if ( topApiData.clearAreaIds.Contains( missionEventAreaDataViewList[i].mAreaData.areaId ) )
                missionEventAreaDataViewList[i].PlayClearAnimation();
        }

        while ( CheckIsPlayAnimChild() || AppMgrs.assettBndle.IsProcessing ) yield return null;

        this.isModalOpen = true;
        CreateRewardModal( 0, areaClearItemDatas, dialogPrefab );
        while ( this.isModalOpen ) yield return null;
        // All clear adds the clear animation, fed the first all-clear reward or null when there is
        // none, then a modal with every all-clear reward.
        if ( isAllClear )
        {
            List<ItemApiData> allClearItemDatas = new List<ItemApiData>();
            if ( isAllClear )
                allClearItemDatas.AddRange( Cache.mst.eventMissionData[eventId].allClearReward );

            if ( clearAnimCtrl != null )
            {
                clearAnimCtrl.SetActive( true );
                var allClearItemData = allClearItemDatas.Count > 0 ? allClearItemDatas[0] : null;
                clearAnimCtrl.Init( isAllClear, false, allClearItemData );
                while ( clearAnimCtrl.isAction ) yield return null;
            }
            this.isModalOpen = true;
            CreateRewardModal( 0, allClearItemDatas, dialogPrefab );
            while ( this.isModalOpen ) yield return null;
        }
    }

    /// <summary>
    /// True while any area view reports isProcess; the animation waits poll it once per frame.
    /// </summary>
    bool CheckIsPlayAnimChild()
    {
        for ( int i = 0; i < missionEventAreaDataViewList.Count; i++ )
        {
            if ( missionEventAreaDataViewList[i].isProcess ) return true;
        }
        return false;
    }

    /// <summary> エリア進行時に呼ばれる </summary>
    /// <param name="baseDataView"> エリア進行時にタップされたMissionEventAreaDataViewのインスタンスオブジェクト </param>
    public void OnPushMissionStage( BaseDataView baseDataView )
    {
        // Taps are ignored before the count is taken; the count is released right away on the
        // locked path, and on the open path only after the stage panel is requested.
        if ( IsProcess( true, true, true, true ) ) return;
        ProcessIncrement();

        var areaDataView = baseDataView as MissionEventAreaDataView;

        // エリアが進行できない場合
        if ( topApiData.uEventData[areaDataView.mAreaData.areaId].areaStatus == APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN ||
             topApiData.uEventData[areaDataView.mAreaData.areaId].areaStatus == APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT )
        {
            // Outside the event's open date, a locked-area tap plays no sound and shows nothing.
            if ( Cache.mst.mstEventData[topApiData.eventId].isOpenDate )
            {
                AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
                if ( useOriginalDialog )
                {
                    var dialogButton = areaDataView.objComplete.SafeGetComponent<EventDialogButtonComponent>();
                    if ( dialogButton )
                    {
                        dialogButton.Done();
                    }
                } else
                {
                    DialogManager.Show<MessageDialogController>( false ).SetMessage( areaDataView.strFormatWarningText );
                }
            }
            ProcessDecrement();
        }
        else
        {
            AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
            System.Action actionIndependent = delegate
            {
                MissionEventStageDisplayOption panel = new MissionEventStageDisplayOption( eventId, areaDataView.mAreaData.areaId, null );
                AppMgrs.scene.Next( panel, true );
                ProcessDecrement();
            };

            // A transition on the area view plays before the stage panel opens; without one the
            // panel opens at once.
            if ( areaDataView.Transition != null )
            {
                areaDataView.Transition.Play( actionIndependent );
            } else
            {
                actionIndependent.Invoke();
            }
        }
    }

    /// <summary> エリアのストーリー表示を行う </summary>
    public void OnStory( BaseDataView baseDataView )
    {
        if ( isProcess ) return;
        ProcessIncrement();

        var areaDataView = baseDataView as MissionEventAreaDataView;

        areaDataView.OnPlayStory( areaDataView.mAreaData.eventSceneId );
        ProcessDecrement();
    }

    /// <summary> 特殊ストーリーを開始させる </summary>
    public void OnSpecialStory( BaseDataView baseDataView )
    {
        if ( isProcess ) return;
        ProcessIncrement();

        var storyDataView = baseDataView as EventSpecialStoryDataView;
        OnPushStory( storyDataView.specialStoryData.eventSceneId );
        ProcessDecrement();
    }

    /// <summary> ErenaLive画面への遷移が行われる </summary>
    public void OnPushEventLive()
    {
        if ( isProcess ) return;
        OnPushEventLiveBase();
    }

    /// <summary> EventShop画面への遷移 </summary>
    public void OnPushEventDetail()
    {
        if ( isProcess ) return;
        AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
        eventDetailButtonCb( 1 );
    }

    public override void OnExchange()
    {
        if ( isProcess ) return;
        base.OnExchange();
    }

    //総合進捗ボタンが押された時
    public void OnRewardCheckModal()
    {
        if ( isProcess ) return;
        AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
        // Defaults to the first area in uEventData; when an area has been selected, its id is used
        // instead.
        var selectAreaId = topApiData.uEventData.First().Key;

        if ( topApiData.isMissionSelect )
            selectAreaId = topApiData.selectAreaData.mAreaData.areaId;

        AssetBundleManager.Instance.LoadPrefab( APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog( eventId ), UtilFile.GetPrefabName<MissionEventAllRewardCheckDialogController>(), ( GameObject prefab ) =>
        {
            ( DialogManager.Show<MissionEventAllRewardCheckDialogController>( prefab, false ) ).SetData( eventId, selectAreaId, topApiData );
        }, false, APP_DEFINE.ACCESS.LOADER_TYPE.Normal );
    }
    
    /// <summary> 進行状況に応じたエリアのNotSelect表示や、パーティクルの設定を行う </summary>
    public void EnableSegmentObj()
    {
        var openingAreaData = topApiData.uEventData.Select( e => e.Value ).Where( e => e.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.ACTIVE || e.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.UNACTIVE );

        var anyActiveOrUnactiveStatus = false;
        openingAreaData
            .Foreach( e =>
            {
                anyActiveOrUnactiveStatus = true;

				// The view index is the area number minus one, clamped at 0; once any area has
				// been cleared it moves back one more, e.g. areaNo 3 gives 2, then 1, and that
				// view is marked NotSelect; otherwise its particle is set to play on awake.
				var idx = Mathf.Max( e.mAreaData.areaNo - 1, 0 );

				if ( topApiData.clearAreaIds.Count >= 1 )
                {
					idx = Mathf.Max( idx - 1, 0 );
                    missionEventAreaDataViewList[idx].objNotSelect.SafeActive( true );
				}
                else
                {
					missionEventAreaDataViewList[idx].effectParticle.SetPlayOnAwake(true);
                }

				missionEventAreaDataViewList[idx].PlayParticleOnStart = true;
				missionEventAreaDataViewList[idx].effectMaterial.Play();
				missionEventAreaDataViewList[idx].effectParticle.SetActiveSystem(true);
			} );

        // No active or inactive area means every area is done. The one with the highest cleared id
        // is marked. Nothing is marked when clearAreaIds is empty.
        if ( !anyActiveOrUnactiveStatus && topApiData.clearAreaIds.Count > 0 )
        {
			UnityEngine.Debug.Log( "activeでもnoneでもない状態がきてる" );
            // 開いているエリアがないので、process_final
            var processFinalArea = missionEventAreaDataViewList.Where( e =>
             e.mAreaData.areaId == topApiData.clearAreaIds.Max() ).First();

            processFinalArea.objNotSelect.SafeActive( true );
        }
    }
}
