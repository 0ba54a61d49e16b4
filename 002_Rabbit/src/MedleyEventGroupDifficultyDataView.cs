/*
 * Difficulty selection view for one medley group. Init chooses the starting difficulty, loads the
 * event images and sends a mission progress request. Its success callback builds a progress entry
 * per mission; then CreateStageData fills the stage views, marks ranking and fully cleared
 * entries, and selects the starting difficulty. ChangeDifficulty is the selection callback each
 * list view receives; it updates the comment, the character face and every view's selected state.
 * OnViewMission passes the current difficulty, the list data and the progress dictionary to the
 * mission modal.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using static APP_DEFINE;

/// <summary>
/// MEDLEYイベント 難易度選択データビュー
/// </summary>
public class MedleyEventGroupDifficultyDataView : BaseDataView
{
    /// <summary>
    /// The currently selected difficulty, counted from 1. CreateStageData uses difficulityNo - 1 as
    /// the index into stageViewList, so difficulty 2 selects element 1.
    /// </summary>
    public int difficulityNo { get; private set;}

    public MstEventMedleyGroupData groupData { get; private set; }

    // UI
    public UILabel lblComment;
    public UIGrid gridButton;
    public ButtonComponent backButtonComponent;
    public ButtonComponent nextButtonComponent;
    public MedleyEventListView[] stageViewList;
    public GameImageView difficultyBack;
    public GameImageView nextButtonBack;
    public GameImageView backButtonBack;
    public GameImageView missionButton;

    public MedleyActorCharaDataView actorChara;

    private int eventId = 0;
    /// <summary>
    /// Used when MusicInterface has no earlier list data; otherwise Init overwrites it with that
    /// data's difficulty.
    /// </summary>
    private int firstSelectDifficulty = 1;
    private List<int> rankinListIds = new List<int>();

    /// <summary>
    /// Filled by ApiGetMissionData in master order; this order decides which stage view each entry
    /// goes to.
    /// </summary>
    private List<MstEventMedleyListData> medleylist = new List<MstEventMedleyListData>();
    /// <summary>
    /// Mission progress keyed by medleyMissionId; filled in the API callback and also handed to the
    /// mission modal.
    /// </summary>
    private IDictionary<int, MissionProgressData> missionProgressDataList = new Dictionary<int, MissionProgressData>();

    // -------------------------------------------------
    // Public functions

    public void Init(MstEventMedleyGroupData groupData, int eventId, List<int> rankinListIds)
    {
        this.groupData = groupData;
        this.rankinListIds = rankinListIds;

        // When MusicInterface already holds list data, the view starts on that list's difficulty
        // instead of 1.
        if (MusicInterface.Instance.mstListData != null)
        {
            firstSelectDifficulty = MusicInterface.Instance.mstListData.difficulty;
        }
        difficulityNo = firstSelectDifficulty;
        this.eventId = eventId;

        SetEventImage();

        // The request is asynchronous; the stage views are filled only once
        // ApiSuccessGetMissionData runs.
        ApiGetMissionData();

    }

    private void SetEventImage()
    {
        // The next and back buttons share the same select-button image type.
        SetLoadTexture (difficultyBack, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_DIFFICULTY_BG, eventId);
        SetLoadTexture (nextButtonBack, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_SELECT_BUTTON, eventId);
        SetLoadTexture (backButtonBack, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_SELECT_BUTTON, eventId);
		SetLoadTexture (missionButton, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_MISSION_BUTTON, eventId);
    }

	// イベント画像を読み込みます.
	protected void SetLoadTexture(GameImageView gameImageView, APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageType, int id)
	{
		// Null views and image types without a path template are skipped without any message.
		if (gameImageView == null)
		{
			return;
		}
		if (!APP_DEFINE.FILE.EVENT.IMAGE_PATHS.ContainsKey (imageType))
		{
			return;
		}
		
		// The path template takes the id as {0}; SetEventImage passes the event id.
		string imageName = string.Format (APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType], id);
		gameImageView.LoadImageName (imageName);
	}

    /// <summary>
    /// ミッション情報取得
    /// </summary>
    private void ApiGetMissionData()
    {
        IDictionary<object, object> parms = new Dictionary<object, object>();

        parms.Add("event_id", eventId);

        List<int> missionIds = new List<int>();
        // The list is added to parms before it is filled. Because parms holds the same List
        // reference, the ids added in the loop below are the ones sent.
        parms.Add("mission_ids", missionIds);

        foreach (MstEventMedleyListData medleyListData in Cache.mst.medleyListData[groupData.medleyGroupId].Values)
        {            
            medleylist.Add(medleyListData);
            missionIds.Add(medleyListData.medleyMissionId);
        }

        // For event id 12 this gives event/12/mission/index.
        string urlPath = string.Format("event/{0}/mission/index", eventId.ToString());

        ApiAccess access = new ApiAccess( urlPath, parms, ApiSuccessGetMissionData );			// ミッション情報取得
        AppMgrs.access.AccessSet( access );
    }

     void ApiSuccessGetMissionData( Access access, AppData resultData )
    {
         //全てのミッション総合情報まーじ
        for (int i = 0; i < medleylist.Count; i++)
        {
            // A default progress entry is added for every mission first, so CreateStageData finds
            // a key even for missions missing from the response. Dictionary.Add throws if two list
            // entries share a medleyMissionId.
            missionProgressDataList.Add(medleylist[i].medleyMissionId, new MissionProgressData());
        }

        AppData missionListData = resultData["action"]["mission_list"];
        foreach (KeyValuePair<object, object> missionPair in missionListData)
        {
            for (int i = 0; i < medleylist.Count; i++)
            {
                if (missionListData.ContainsKey(medleylist[i].medleyMissionId))
                {
                    // Response keys are strings and are parsed to int to match the dictionary
                    // keys; a response entry replaces the default one.
                    int key = int.Parse((string)missionPair.Key);
                    missionProgressDataList[key] = new MissionProgressData((AppData)missionPair.Value);
                }
            }
        }

        CreateStageData();
    }

    /// <summary>
    /// ステージデータ生成
    /// </summary>
    public void CreateStageData()
    {
        int i =0;
        List<MstEventMedleyListData> listData = new List<MstEventMedleyListData>();
        foreach (MstEventMedleyListData medleyData in medleylist)
        {
            // stageViewList is indexed in step with medleylist, so it needs at least as many views
            // as the group has lists. Each view gets ChangeDifficulty as its selection callback.
            stageViewList[i].InitList(medleyData, ChangeDifficulty);
            UtilComponent.SetActive(stageViewList[i].txRanking, rankinListIds.Contains(medleyData.medleyListId));


            int missionId = stageViewList[i].listData.medleyMissionId;
            // The clear mark shows only when the combo, score and miss missions are all achieved.
            UtilComponent.SetActive(stageViewList[i].objClear,
                missionProgressDataList[missionId].isComboMission &&
                missionProgressDataList[missionId].isScoreMission &&
                missionProgressDataList[missionId].isMissMission);
            listData.Add(medleyData);
            i++;
        }

        // ChangeDifficulty below replaces this label with the selected list's words.
        UtilComponent.SetLabel( lblComment, Cache.mst.medleyListData[ groupData.medleyGroupId ][ firstSelectDifficulty ].words );
        actorChara.InitListChara(stageViewList[difficulityNo - 1].listData);
        actorChara.ViewWillApper();
        // Selecting through ChangeDifficulty sets every view's selected state; it does nothing if
        // the view is busy at that moment.
        ChangeDifficulty( stageViewList[ difficulityNo - 1 ] );
    }

    public void ChangeDifficulty( MedleyEventListView listView )
    {
        if( isProcess )
        {
            return;
        }
        
        // The process counter is raised so the isProcess check above ignores repeated taps during
        // the update.
        ProcessIncrement();

        MstEventMedleyListData medleyListData = listView.listData;
        // Taken from the list data, so the stored number follows the master difficulty rather than
        // the view's position.
        difficulityNo = medleyListData.difficulty;

        UtilComponent.SetLabel( lblComment, medleyListData.words );
        actorChara.ChangeCharaFace(medleyListData);

        foreach( MedleyEventListView medleyListView in stageViewList )
        {
            // Only the tapped view is marked selected, and every view refreshes its active state.
            medleyListView.isSelected = ( medleyListView == listView );
            medleyListView.UpdateActiveStatus();
        }
        
        if( isProcess )
        {
            ProcessDecrement();
        }
    }

   public void OnViewMission()
    {
        // Blocked while the page manager reports a process running.
        if( AppMgrs.page.isProcess)
        {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        ModalDisplayOption option = new ModalDisplayOption( PREFAB_PATH.MODAL.EVENT_MEDLEY_MISSION_MODAL, false );
        option.option[ "difficultyNo" ] = difficulityNo;

        List<MstEventMedleyListData> listDatas = new List<MstEventMedleyListData>();
        // Every stage view's list data is sent in array order, so the modal sees the same order as
        // the screen.
        for (int i = 0; i < stageViewList.Length; i++)
        {
            listDatas.Add(stageViewList[i].listData);
        }

        option.option["listDatas"] = listDatas;
        option.option["missionData"] = missionProgressDataList;

		AppMgrs.scene.ShowModal( option, false );
    }

}
