/*
 * Gathers and prepares the files an adventure scene needs. Init takes the scene info and a
 * downloader, then walks every scene row to queue audio, character packages, movies, images, name
 * plates and ending assets on that downloader. It records, per main character, which face types
 * are used. Later, RegisterFile binds the voice bank and the character packages and preloads each
 * character's images into Cache.preLoadCpkFile, so it must run after Init. LoadScenarioData is a
 * separate path: it downloads the scenario text, rebuilds Cache.mst.sceneData from it and calls
 * back, or shows a reboot dialog on failure.
 */
using System.Collections.Generic;
using System;

// AdvCmdManager.cs からの派生仕分けスクリプト.
public class AdvFileManager : ContentsBehaviour
{
    protected AdvInfoManeger advInfoMgr;
    /// <summary>
    /// Keyed by character actor; each list holds the distinct face types that actor uses in the
    /// scene. DeploymentCpkFile and LoadImageCpk read the keys later.
    /// </summary>
    protected IDictionary<MstCharaActorData, List<int>> charaActorDic = new Dictionary<MstCharaActorData, List<int>>();
    /// <summary>
    /// Face part image names filled by AddFaceFileName during ResoursceDownLoad; LoadImageCpk
    /// preloads them.
    /// </summary>
    protected List<string> faceFileNameList;
    protected Action loadScenarioCb;

    protected ResourceDownLoad downloader;

    public void Init( AdvInfoManeger advInfoMgr, ResourceDownLoad rd)
    {
        this.advInfoMgr = advInfoMgr;
        this.downloader = rd;

        ResoursceDownLoad();
    }

    public virtual void LoadScenarioData( int sceneId, Action loadScenarioCb)
    {
        // Kept in a field because the success handler runs later, after the download finishes.
        this.loadScenarioCb = loadScenarioCb;

        string path							= string.Format(APP_DEFINE.FILE.FORMAT_SCENARIO_NAME, sceneId);
		ResourceAccess resourceAccess		= new ResourceAccess( APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO, path, ResponseSuccessScenario, ResponseErrorScenario);
		AppMgrs.access.AccessSet( resourceAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
    }

    protected virtual void ResponseSuccessScenario( ResourceAccess access, byte[] data)
    {
        String textData = System.Text.Encoding.UTF8.GetString( data);
        AppDebug.Log("ResponseSuccessScenario: " + textData);

        // The shared scene cache is emptied rather than merged, so it only ever holds the rows of
        // the most recently loaded scenario.
        if (Cache.mst.sceneData == null)
        {
            Cache.mst.sceneData = new Dictionary<int, IDictionary<int, MstSceneData>>();
        }
        else
        {
            Cache.mst.sceneData.Clear();
        }
        TreeData csv = AdvUtil.ConvertCSVToTreeData( textData);
        MstSceneData mstSceneData = null;
        // A multi-row sheet arrives as an array with one scene row per element; a single map is
        // treated as one row.
        if ( csv.IsArray)
        {
            foreach ( AppData chapterData in csv.GetArray())
            {
                mstSceneData = new MstSceneData( chapterData);
                Cache.mst.CreateSceneData( mstSceneData);
            }
        }
        else
        {
            mstSceneData = new MstSceneData( csv);
            Cache.mst.CreateSceneData( mstSceneData);
        }

        if ( loadScenarioCb != null)
        {
            loadScenarioCb();
        }
    }

    /// <summary>
    /// Cancels the whole Download loader queue and drops any partial scene cache before asking the
    /// user to reboot.
    /// </summary>
    protected virtual void ResponseErrorScenario( Access access)
    {
        AppMgrs.access.Cancel( APP_DEFINE.ACCESS.LOADER_TYPE.Download);

        if (Cache.mst.sceneData != null)
        {
            Cache.mst.sceneData.Clear();
        }
        NotGetStoryData();
    }

    protected virtual void ResoursceDownLoad()
    {
        List<MstCharaActorData> mCharaActorList	= new List<MstCharaActorData>();
        List<string> useMovieList	= new List<string>();
        faceFileNameList			= new List<string>();

        
        // One pass over every scene row collects movie names, the main characters in use and each
        // character's distinct face types.
        foreach( var mSceneData in advInfoMgr.sceneDataDic)
        {
            if ( mSceneData.Value.commandName == "movie")
            {
                useMovieList.Add( (string)mSceneData.Value.parameterData["fileName"]);
            }

            // Actor ids of 1 or less have no character master row to look up, so they are skipped
            // before the Cache.mst.charaActor lookup.
            if ( mSceneData.Value.charaActorId <= 1)
            {
                continue;
            }

            MstCharaActorData mCharaActor = Cache.mst.charaActor[mSceneData.Value.charaActorId];

            if ( mCharaActor.charaType != ADVENTURE_DEFINE.CHARA_TYPE.MAIN_CHARA)
            {
                continue;
            }

            // Each actor is added once to both the list and the dictionary. A face type is added
            // once per actor, so its part names are queued only once.
            if ( !charaActorDic.ContainsKey( mCharaActor))
            {
                mCharaActorList.Add( mCharaActor);
                charaActorDic.Add( mCharaActor, new List<int>());
            }

            if ( !charaActorDic[mCharaActor].Contains( mSceneData.Value.faceType))
            {
                charaActorDic[mCharaActor].Add( mSceneData.Value.faceType);
                AddFaceFileName( mCharaActor, mSceneData.Value.faceType);
            }
        }

        downloader.AddAcb( string.Format( APP_DEFINE.FILE.FORMAT_ACB_ADVSE, 1), AppCriAtom.BIND_TYPE.TEMP);	// 背景等無音部分のアセット

        // The scene's voice bank is queued only when the selected story has voice data.
        if ( Cache.storySelectData.mStory.isVoice)
        {	// ボイス情報適応
            downloader.AddAdvAcb( advInfoMgr.sceneId);
        }

        if ( 0 < mCharaActorList.Count)
        {
            downloader.AddAdvCpk( mCharaActorList);
        }
        if ( 0 < useMovieList.Count)
		{
			foreach ( string useMovieName in useMovieList)
			{
				downloader.AddUsm( useMovieName);
			}
		}

        downloader.AddImage( Cache.storySelectData.mStory.bgImageName);
        downloader.AddAdvImage( advInfoMgr.sceneDataDic);

        // A namePlateId of 0 means the character has no plate image, so none is requested.
        foreach ( var tmpMCharaActor in mCharaActorList)
        {
            if ( tmpMCharaActor.namePlateId == 0)
            {
                continue;
            }
            downloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.NAME_PLATE, tmpMCharaActor.namePlateId);
        }

        downloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.NAME_PLATE, 999);	// 仮没テキスト枠
        
        {	// ストーリーに紐づいたエンディング情報
            // An endingType of 0 means no ending. Otherwise, its bundle, image, BGM bank,
            // character stand images and staff-roll images or movies are queued with the scene.
            var tmpEndId = Cache.storySelectData.mStory.endingType;
            if ( tmpEndId != 0)
            {
                downloader.AddUnityAsset( string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_STORY_ENDING, tmpEndId));
                downloader.AddImage( Cache.mst.ending[tmpEndId].fileName);
                downloader.AddAcb( string.Format( "bgm_ending_{0:D4}.acb", Cache.mst.ending[tmpEndId].bgmId), AppCriAtom.BIND_TYPE.TEMP);	// ending用BGMのAcb

                foreach ( var tmpActor in Cache.mst.endingActor[tmpEndId])
                {
                    downloader.AddCharaEndingImage( tmpActor.charaProfileId);	// キャラスタンド
                }

                foreach ( var tmpStaff in Cache.mst.endingStaffRoll[tmpEndId])
                {
                    if ( !string.IsNullOrEmpty( tmpStaff.imageName))
                    {
                        downloader.AddImage( tmpStaff.imageName);
                    }

                    if ( !string.IsNullOrEmpty( tmpStaff.movieName))
                    {
                        downloader.AddUsm( tmpStaff.movieName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the face part file names for one actor and face type. If both eyeFlg and lipSyncFlg
    /// are set, it adds 6 names, eye and mouth for patterns 1 to 3. With eyeFlg only, it adds 3. If
    /// the face lookup throws, it logs the error and adds nothing.
    /// </summary>
    protected void AddFaceFileName( MstCharaActorData mCharaActor, int faceType)
    {
        MstCharaFaceData mCharaFace	= null;
        try
        {
            mCharaFace = Cache.mst.GetCharaFace( mCharaActor.charaActorId, faceType);
        }
        catch (Exception e)
        {
            AppDebug.LogError( string.Format( ADVENTURE_DEFINE.formatEyePart, mCharaActor.charaActorId, faceType, e));
            return;
        }

        for ( int partsType = 1; partsType <= 3; partsType++)
        {	// パーツは目、口それぞれ、3パターンまで存在しうる
            if (mCharaFace.eyeFlg)
            {
                faceFileNameList.Add( string.Format( ADVENTURE_DEFINE.formatEyePart, mCharaActor.charaActorId, faceType, partsType));
            }
            if (mCharaFace.lipSyncFlg)
            {
                faceFileNameList.Add( string.Format( ADVENTURE_DEFINE.formatMouthPart, mCharaActor.charaActorId, faceType, partsType));
            }
        }
    }

    /// <summary>
    /// The voice bank is registered first, then the character packages are bound and preloaded.
    /// Call this after Init, which fills charaActorDic and faceFileNameList.
    /// </summary>
    public void RegisterFile()
    {
        RegisterVoiceFile();
        DeploymentCpkFile();
    }

    protected virtual void RegisterVoiceFile()
    {
        // Skipped when the player turned voice off in options or the story has no voice.
        if ( !Cache.kvsOption.isAdventurePlayVoice || !Cache.storySelectData.mStory.isVoice)
        {	// ボイス再生しない or ボイス情報がないなら、ボイスファイル読まない
            return;
        }

        string voiceFileName = string.Format( APP_DEFINE.FILE.FORMAT_ACB_VOICE, advInfoMgr.sceneId);
        AppMgrs.criAtom.AddAcbFile( voiceFileName, AppCriAtom.BIND_TYPE.TEMP);
    }

    /// <summary>
    /// Binds one package per collected main character. LoadImageCpk runs once the bind succeeds; a
    /// failure shows the story error dialog.
    /// </summary>
    private void DeploymentCpkFile()
    {
        List<string> fileNames = new List<string>();

        foreach (var dataSet in charaActorDic)
        {
            fileNames.Add( string.Format( APP_DEFINE.FILE.FORMAT_CPK_CHARA_ACTOR, dataSet.Key.charaActorId));
        }

        // A scene with no main characters binds nothing and never reaches the preload step.
        if ( fileNames.Count == 0)
        {
            return;
        }

        AppMgrs.fileCri.BindCpks( fileNames.ToArray(), LoadImageCpk, () => {
			ViewErrorModal( MST_MESSAGE.STORY.CPK_LOAD_ERROR_MESSAGE);
			return;
		}, CriFileManager.BIND_TYPE.TEMP);
    }

    /// <summary>
    /// Preloads the base image of each actor (format argument 0) and every face part image. Names
    /// already in Cache.preLoadCpkFile, or already queued, are skipped, so each file is fetched
    /// once.
    /// </summary>
    private void LoadImageCpk()
    {	// CpkPreLoad
        List<string> loadFileNameList = new List<string>();
        foreach (var dataSet in charaActorDic)
        {
            string loadFileName = string.Format( ADVENTURE_DEFINE.formatCharaActor, dataSet.Key.charaActorId, 0);
            if( Cache.preLoadCpkFile.ContainsKey( loadFileName))
            {
                continue;
            }
            loadFileNameList.Add( loadFileName);
        }

        foreach (var faceFileName in faceFileNameList)
        {
            if( Cache.preLoadCpkFile.ContainsKey( faceFileName))
            {
                continue;
            }

            if ( loadFileNameList.Contains( faceFileName))
            {
                continue;
            }
            loadFileNameList.Add( faceFileName);
        }

        AppMgrs.fileCri.GetBinary( loadFileNameList.ToArray(), (Dictionary<string, byte[]> dic) =>
        {
            Dictionary<string, byte[]>.Enumerator enm = dic.GetEnumerator();
            while( enm.MoveNext())
            {
                // A key may have been cached by another load between the request and this
                // callback, so it is checked again before Add, which would throw on a duplicate.
                if( Cache.preLoadCpkFile.ContainsKey( enm.Current.Key))
                {
                    continue;
                }
                Cache.preLoadCpkFile.Add( enm.Current.Key, enm.Current.Value);
            }
        }, () =>
        {
			ViewErrorModal( MST_MESSAGE.STORY.CPK_LOAD_ERROR_MESSAGE);
			return;
		});
    }

    protected void NotGetStoryData()
    {
        // A failed scenario download can only be resolved by rebooting the app through the
        // dialog's single button.
        DialogManager.Show<MessageDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)									// 選択肢ボタン1個
							    .SetMessage( MST_MESSAGE.SCENARIO_LOAD_ERROR_MESSAGE, 0)
							    .SetDecideButton( MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, ( (object[] _) => { AppMgrs.app.Reboot();}));		// 閉じるボタン
    }

    protected void ViewErrorModal( string message)
    {
        // Once the story has ended, a late package error would open a dialog over a closed scene,
        // so it is ignored.
        if ( advInfoMgr != null && advInfoMgr.sequenceState == ADVENTURE_DEFINE.STATE.END)
        {	// すでにストーリー終了状態であればモーダルを出さない
            return;
        }

		DialogManager.Show<ButtonStandardDialogController>().SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetMessage( message, 0)
			.SetDecideButton( MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (object[] _) => { AdvUtil.EndAdventureView();});// とじる
	}
}
