/*
 * Base behaviour for UI panels. Before a panel is shown, PreDownload queues its files into one
 * lazily created downloader: sound banks, required files, a file list chosen by tutorial state,
 * the user's pin icon and the assets its sub-tutorial steps need. It then shows a download dialog,
 * and IsPreDownloading stays true until that dialog finishes. On a failed download the panel
 * either marks the page as errored or offers a reboot to the splash page, as
 * CanBackFromFileDownload decides. After the panel appears, CallSubTutorial plays the steps once
 * per panel id, and each dialog or prefab calls LoadSubTutorialItem again when closed until the
 * list runs out.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel))]
public abstract class PanelController : PrefabBehaviour
{
  /// <summary>
  /// The "as" cast gives null when the display option is another type, and members such as OnBack
  /// and PreDownload dereference the result without a check.
  /// </summary>
  public PanelDisplayOption panelDispOpt
  {
    get{ return this.prefabDispOpt as PanelDisplayOption; }
  }

  /// <summary>
  /// Position of the next step to show. LoadSubTutorialItem advances it before showing a step, and
  /// the grouping modals advance it past each merged step.
  /// </summary>
  protected int subTutorialIndex;
  /// <summary>
  /// Created lazily. Holds only the PAGE_PREFAB step objects, which OnDisable destroys.
  /// </summary>
  protected List<GameObject> subTutorialObjects;
  
  /// <summary>
  /// Empty until SetSubTutorialList fills it during PreDownload, or until CallSubTutorial(list)
  /// replaces it. CallSubTutorial() therefore plays nothing unless one of these has run first.
  /// </summary>
  protected List<MstSubTutorialData> subTutorialList = new List<MstSubTutorialData>();
  
  /// <summary>
  /// Created once per panel, with ResourseDownLoadError as its error callback. Later reads return
  /// the same instance, so everything PreDownload adds builds up in one queue.
  /// </summary>
  public virtual ResourceDownLoad PreDownloader
  {
    get
    {
      if (this.downloader != null)
      {
        return this.downloader;
      }
      this.downloader = new ResourceDownLoad(null, ResourseDownLoadError);
      return this.downloader;
    }
  }
  private ResourceDownLoad downloader;

  /// <summary>
  /// Stays true while files are still loading, and also until the download dialog reports
  /// completion or a failure that allows going back.
  /// </summary>
  public bool IsPreDownloading
  {
    get{ return this.PreDownloader.IsDoing() || this.isWaitDownload; }
  }
  /// <summary>
  /// Set in PreDownload and cleared by the dialog's completion callback or by the error paths that
  /// let the panel go back. It stays set while the reboot prompt is open.
  /// </summary>
  private bool isWaitDownload;
  

  /// <summary>
  /// Passed to the background manager in ViewWillApper to show or hide the shared background behind
  /// this panel.
  /// </summary>
  [SerializeField]
  private bool isBackground = true;

  /// <summary>
  /// Loader type passed to the download dialog. Subclasses can override it.
  /// </summary>
  protected virtual APP_DEFINE.ACCESS.LOADER_TYPE PreResourceDownloadLoaderType
  {
    get{ return APP_DEFINE.ACCESS.LOADER_TYPE.Download; }
  }
  
#region - Panel Event -

  /// <summary>
  /// Does nothing while a process is running or when this panel's option disables the back button.
  /// </summary>
  public virtual void OnBack()
  {
    if( this.isProcess ) return;
    if( !this.panelDispOpt.ActiveBackButton ) return;

    AppMgrs.scene.BackPanel();  
  }

#endregion

#region - Basic -

  public override void Initialize()
  {
    this.isAutoInActive = false;
  }
  
  /// <summary>
  /// Queues this panel's files and opens the download dialog. Because it also fills
  /// subTutorialList, it has to run before CallSubTutorial for the steps to be found.
  /// </summary>
  public virtual void PreDownload()
  {
    if( null != this.panelDispOpt.PreloadAcbFiles )
    {
      foreach( string acb in this.panelDispOpt.PreloadAcbFiles)
      {
        this.PreDownloader.AddAcb( acb, AppCriAtom.BIND_TYPE.TEMP, true );
      }
    }
    
    // On the SPLASH page, or when no page is current, only the sound banks are queued. The
    // sub-tutorial list is not loaded in that case.
    if( AppMgrs.scene.pageMgr.CurrentPageId != APP_DEFINE.PAGE_ID.SPLASH
      && AppMgrs.scene.pageMgr.CurrentPageId != APP_DEFINE.PAGE_ID.NONE
      )
    {
      this.PreDownloader.AddMustFiles();

      if(Cache.user.param.isTutorialEnd) //チュートリアル済み
      {
        // Finished users get the normal file list and everyone else gets the tutorial list, so the
        // set of required assets depends on progress.
        this.PreDownloader.AddFileList( Cache.resource.fileNormalList );
      }
      else
      {
        this.PreDownloader.AddFileList( Cache.resource.fileTutorialList );
      }
      
      this.PreDownloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON, Cache.user.param.pinsId ); 

      // Must run before the loop below so that the assets for the steps to come are queued in the
      // same download.
      this.SetSubTutorialList();

      // The four image-based step types queue their filePath and TALK_MODAL queues the actor's adv
      // archive. MESSAGE_MODAL and PAGE_PREFAB steps queue nothing here.
      foreach( MstSubTutorialData subData in this.subTutorialList)
      {
        switch( subData.subTutorialType)
        {
          case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER:
          case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER:
          case APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL:
          case APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_TEXT_MODAL:
            // イメージ
            this.PreDownloader.AddImage( subData.filePath );
            break;
          case APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL:
            this.PreDownloader.AddAdvCpk( Cache.mst.charaActor[subData.actorId] );
            break;
        }
      }
    }
    
    // Set before the dialog opens, so IsPreDownloading is already true even if nothing is
    // downloading yet.
    this.isWaitDownload = true;
    // Declared as null first so that the lambda can call itself: cancelling the reboot prompt
    // reopens the same dialog with the same downloader.
    System.Action showDialog = null;
    showDialog = ()=>
      {
        // On success the wait flag is cleared. On failure, a panel that can go back puts the page
        // into error, and any other panel is asked to reboot to splash or to retry.
        FileManager.Instance.ShowResourceDownloadDialog( this.PreDownloader, PreResourceDownloadLoaderType, ()=>{this.isWaitDownload = false;}, ()=>
        {
          if( this.panelDispOpt.CanBackFromFileDownload )
          {
            AppMgrs.page.SetError();
            this.isWaitDownload = false;
          }
          else
          {
            DialogManager.Show<ButtonStandardDialogController>()
              .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
              .SetMessage( MST_MESSAGE.RESOURCE.REBOOT_MESSAGE )
              .SetDecideAction( (args) =>
                                 {
                AppMgrs.app.RebootToSplash();
              })
              .SetCancelAction( (args) =>
                                 {
                showDialog();
              })
              ;
          }
        });
      };
    showDialog();
  }

  /// <summary>
  /// Adapts ViewPreped to a callback that passes an AccessKeeper. The argument is ignored.
  /// </summary>
  protected void ViewPreped( AccessKeeper resourceDownload )
  {
    this.ViewPreped();
  }

  /// <summary>
  /// Errors that ResourceDownLoad marks as skippable are ignored. Any other error cancels that
  /// loader type, then either puts the page into error and clears the wait flag, or reboots to
  /// splash.
  /// </summary>
  protected virtual void ResourseDownLoadError( Access access )
  {
    if( ResourceDownLoad.IsSkipResourseDownLoadError( access ) ) return;

    if( this.panelDispOpt.CanBackFromFileDownload )
    {
      AppMgrs.access.Cancel( access.LoaderType );
      AppMgrs.page.SetError();
      this.isWaitDownload = false;
    }
    else
    {
      AppMgrs.access.Cancel( access.LoaderType );
      AppMgrs.app.RebootToSplash();
    }
  }

  /// <summary>
  /// Returns true when the failed access is a ResourceAccess for a CRI ACB sound bank.
  /// </summary>
  protected bool IsSkipResourseDownLoadError( Access access )
  {
    ResourceAccess resourceAccess = access as ResourceAccess;
    return resourceAccess.resourceType == APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB;
  }
  

  public override void ViewErrorApper()
  {
    AppMgrs.page.SetError();
  }
  
  /// <summary>
  /// Records the error status before the error view is raised. The access argument is not read.
  /// </summary>
  public void ApiErrorViewApper( Access access )
  {
    this.baseStatus = BASE_STATUS.ERROR;
    this.ViewErrorApper();
  }

#endregion

  public override void ViewWillApper( System.Action<PrefabBehaviour> cb = null )
  {
    // The shared background is shown or hidden before the base appear logic runs. This step is
    // skipped when no background manager exists.
    if( AppMgrs.bg != null ) AppMgrs.bg.Display( this.isBackground );
    base.ViewWillApper(cb);
  }

  /// <summary>
  /// Sub-tutorials start only after the base appear action has finished, so they play over a panel
  /// that is already visible.
  /// </summary>
  protected override void ViewActionDidApper()
  {
    base.ViewActionDidApper();
    
    this.CallSubTutorial();
  }

#region - Sub Tutorial -

  /// <summary>
  /// Gated on the option's skip flag, the database download having finished, the panel not yet
  /// being recorded as seen, and a non-empty list. The panel is recorded as seen before the first
  /// step shows, so an interrupted sequence does not replay.
  /// </summary>
  protected virtual void CallSubTutorial()
  {
    // 呼ばない設定の場合は抜ける
    if( this.panelDispOpt.SkipSubTutorial )
    {
      return;
    }

    if( !Cache.isDbDownloadEnd ) return;

    // 記録済みならやらない
    APP_DEFINE.PANEL_ID panelType = this.panelDispOpt.PanelId;
    if( Cache.kvsUser.IsLookedPanel(panelType)) return;

    // The index is reset even when the list is empty, but the seen flag is set only when there are
    // steps to play.
    this.subTutorialIndex = 0;
    if( subTutorialList.Count == 0 ) return;

    Cache.kvsUser.SetPanelLooked( panelType );
    this.LoadSubTutorialItem();
  }

  /// <summary>
  /// Takes the step at subTutorialIndex, advances the index and shows the step. Every branch hands
  /// over a callback that re-enters this method, so the steps run one after another, and
  /// EndSubTutorial fires once the index reaches the count.
  /// </summary>
  protected void LoadSubTutorialItem()
  {
    if( this.subTutorialObjects == null )
    {
      this.subTutorialObjects = new List<GameObject>();
    }

    AppDebug.Log( "[Panel LoadSubTutorial] "+this.subTutorialIndex+"/"+this.subTutorialList.Count );
    if( this.subTutorialIndex >= this.subTutorialList.Count )
    {
      this.EndSubTutorial();
      return;
    }
    
    MstSubTutorialData subTutorialData = this.subTutorialList[this.subTutorialIndex];
    this.subTutorialIndex++;
    
    // モーダル表示の場合は続けて表示できる
    if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL )
    {
      this.ShowSubTutorialImageModal( subTutorialData );
    }
    else if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_TEXT_MODAL )
    {
      this.ShowSubTutorialImageTextModal( subTutorialData );
    }
    else if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER
      || subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER
      )
    {
      // Starts with this panel's transform, then switches to the page manager's transform for
      // PAGE_LAYER steps or to the dialog camera for MODAL_LAYER steps.
      Transform parent = this.transform;
      if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER )
      {
        parent = AppMgrs.scene.pageMgr.transform;
      }
      else if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER )
      {
        parent = DialogManager.DisplayCamera.transform;
      }
      
      // Unlike PAGE_PREFAB items, this object is not added to subTutorialObjects.
      SubTutorialLoadImagePage item = PrefabBehaviour.Load<SubTutorialLoadImagePage>(PREFAB_PATH.SUB_TUTORIAL.LOAD_IMAGE, parent );
      item.InitLoadImage( subTutorialData, ()=>
        {
          this.LoadSubTutorialItem();
        });
      item.ViewWillApper();
    }
    else if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.MESSAGE_MODAL
      || subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL
      )
    {
      this.ShowSubTutorialMessageModal( subTutorialData );
    }
    else if( subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.PAGE_PREFAB )
    {
      // The prefab path is filled with the panel id as an integer. For example, a PanelId with
      // value 12 puts 12 into PANEL_FORMAT.
      string prefabPath = string.Format(PREFAB_PATH.SUB_TUTORIAL.PANEL_FORMAT, (int)this.panelDispOpt.PanelId );
      SubTutorialLoadPagePrefab item = PrefabBehaviour.Load<SubTutorialLoadPagePrefab>(prefabPath, AppMgrs.scene.frontCamera.transform );
      item.ViewWillApper();
      // The subclass hook runs after the item starts appearing and before InitPage wires up the
      // continue callback.
      this.InitSubTutorialPagePrefab( item );
      item.InitPage( ()=>
        {
          this.LoadSubTutorialItem();
        });
      // Recorded here so that OnDisable destroys it along with the panel.
      this.subTutorialObjects.Add( item.gameObject );
    }
  }

  /// <summary>
  /// Hook for subclasses that runs after the last step. The default does nothing.
  /// </summary>
  protected virtual void EndSubTutorial()
  {
  }

  /// <summary>
  /// Plays the given list directly, with none of the seen checks and without recording the panel as
  /// seen. An empty list leaves all state untouched.
  /// </summary>
  protected void CallSubTutorial( List<MstSubTutorialData> dataList )
  {
    if( dataList.Count == 0 ) return;

    this.subTutorialObjects = new List<GameObject>();
    this.subTutorialList = dataList;
    this.subTutorialIndex = 0;
    this.LoadSubTutorialItem();
  }

  /// <summary>
  /// Loads the master steps only for a panel not yet seen. Otherwise the current list is kept as it
  /// is.
  /// </summary>
  protected virtual void SetSubTutorialList()
  {
    APP_DEFINE.PANEL_ID panelType = this.panelDispOpt.PanelId;
    if( !Cache.kvsUser.IsLookedPanel(panelType))
    {
      this.subTutorialList = Cache.mst.GetSubTutorial( panelType );
    }
  }

  protected virtual void InitSubTutorialPagePrefab( SubTutorialLoadPagePrefab subTutorialItem )
  {
  }
  
  /// <summary>
  /// Merges this step with the IMAGE_MODAL steps right after it into one dialog. For example, with
  /// [IMAGE a, IMAGE b, MESSAGE c] the index is 1 after a is taken, the loop adds b and moves the
  /// index to 2, and stops at c. A list dialog then shows a and b, and closing it loads c.
  /// </summary>
  private void ShowSubTutorialImageModal( MstSubTutorialData subTutorialData )
  {
    List<string> filePathList = new List<string>();
    filePathList.Add( subTutorialData.filePath );
    for( int i = this.subTutorialIndex ; i < this.subTutorialList.Count ; i++ )
    {
      var data = this.subTutorialList[i];
      if( data.subTutorialType != APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL ) break;
      filePathList.Add( data.filePath );
      this.subTutorialIndex++;
    }
    
    DialogController dc = null;
    // A single image uses the single-image dialog and two or more use the list dialog.
    if( filePathList.Count == 1 )
    {
	    dc = DialogManager.Show<ImageDialogController>().SetData( filePathList[0] );
    }
    else
    {
	    dc = DialogManager.Show<ImageListDialogController>().SetData( filePathList );
    }
    // Deciding and cancelling both continue the sequence.
    dc.SetDecideButton( string.Empty, APP_DEFINE.SE_ID.DONE, (args)=>{ this.LoadSubTutorialItem();})
      .SetCancelButton( string.Empty, APP_DEFINE.SE_ID.CANCEL, (args)=>{ this.LoadSubTutorialItem();});
  }

  /// <summary>
  /// Merges consecutive IMAGE_TEXT_MODAL steps the same way, keeping texts aligned with their paths
  /// by index. Unlike images, even a single entry uses the list dialog.
  /// </summary>
  protected void ShowSubTutorialImageTextModal( MstSubTutorialData subTutorialData )
  {
    List<string> filePathList = new List<string>();
    List<string> textList = new List<string>();
    filePathList.Add( subTutorialData.filePath );
    textList.Add( subTutorialData.text );
    for( int i = this.subTutorialIndex ; i < this.subTutorialList.Count ; i++ )
    {
      var data = this.subTutorialList[i];
      if( data.subTutorialType != APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_TEXT_MODAL ) break;
      filePathList.Add( data.filePath );
      textList.Add( data.text );
      this.subTutorialIndex++;
    }

    DialogController dc = DialogManager.Show<ImageTextListDialogController>().SetData( filePathList, textList );
    dc.SetDecideButton(string.Empty, APP_DEFINE.SE_ID.DONE, (args)=>{ this.LoadSubTutorialItem();})
      .SetCancelButton( string.Empty, APP_DEFINE.SE_ID.CANCEL, (args)=>{ this.LoadSubTutorialItem();});
  }
  
  /// <summary>
  /// LoadSubTutorialItem sends IMAGE_MODAL steps elsewhere, so that case is reached only by direct
  /// calls. For any other type dc stays null and no continue callback is attached.
  /// </summary>
  protected void ShowSubTutorialMessageModal( MstSubTutorialData subTutorialData )
  {
    DialogController dc = null;
    switch( subTutorialData.subTutorialType )
    {
      case APP_DEFINE.SUB_TUTORIAL.TYPE.MESSAGE_MODAL:
        dc = DialogManager.Show<MessageDialogController>().SetMessage( subTutorialData.text );
        break;
      case APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL:
        // The talk dialog receives the step's text as a one-element list.
        dc = DialogManager.Show<TutorialPresidentDialogController>().SetData( subTutorialData.actorId, new List<string>{subTutorialData.text} );
        break;
      case APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL:
        dc = DialogManager.Show<ImageDialogController>().SetData( subTutorialData.filePath );
        break;
    }

    if( null != dc )
    {
      dc.SetDecideButton( MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (args)=>{ this.LoadSubTutorialItem();}, 0)
        .SetCancelButton( MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (args)=>{ this.LoadSubTutorialItem();}, 0);
    }
  }

  /// <summary>
  /// Picks a random voice for the play type and character, plays its cue and returns its message.
  /// Random.Range with int bounds excludes the upper bound, so the index stays within the list. A
  /// null list returns an empty string and plays nothing.
  /// </summary>
  protected string PlayVoice( APP_DEFINE.VOICE.PLAY_TYPE playType, int charaProfileId )
  {
    List<MstVoiceData> list = Cache.mst.GetVoiceList( playType, charaProfileId );
    if( list == null ) return string.Empty;
    
    int randIndex = UnityEngine.Random.Range( 0, list.Count );
    AppMgrs.audio.PlayVoice( list[randIndex].cueName );
    return list[randIndex].message;
  }

  public override void OnDisable()
  {
    base.OnDisable();

    // Only PAGE_PREFAB step objects are destroyed here.
    if( this.subTutorialObjects == null ) return;

    foreach( GameObject item in subTutorialObjects )
    {
      UtilComponent.DestroyObj( item );
    }
  }
#endregion

#region - Callback -

  /// <summary>
  /// Hook for subclasses, empty by default.
  /// </summary>
  public virtual void PanelWillBack()
  {}

  public virtual void MessageModal( string message )
  {
    DialogManager.Show<MessageDialogController>().SetMessage( message );
  }

#endregion

#region - Notice -
  /// <summary>
  /// When the held notice is not a non-empty array, only endAction is called. Otherwise the stored
  /// notice and redirect are reset to an empty array and an empty map before the originals go to
  /// ServerAccess.ShowNotice, so each notice is shown once.
  /// </summary>
  protected void ShowNotice( System.Action endAction = null )
  {
    var param = Cache.kvsLocal.HoldNotice;
    if( !param.IsArray || param.Count == 0)
    {
      if( endAction != null ) endAction();
      return;
    }
    
    var redirect = Cache.kvsLocal.RedirectData;
    Cache.kvsLocal.HoldNotice = TreeData.Array;
    Cache.kvsLocal.RedirectData = TreeData.Map;
    ServerAccess.ShowNotice( param, redirect, endAction );
  }
#endregion
}
