/*
 * Runs the app's screen navigation: one current page holding a stack of panels, and
 * coroutine-driven transitions between them. The public Next/NextMulti overloads turn ids and
 * parameter strings into display options and all end in NextMulti, which drops the request if
 * IsProcess reports work, locks input and starts NextCoroutine; Back does the same with
 * BackCoroutine. A transition runs three phases in order: prepare (load, pre-download, optional
 * fade, old content disappears), instantiate, then appear. Each phase gets its own
 * CoroutineChecker, which the caller polls until it ends. The shared isError flag, set through
 * SetError, makes later phases stop early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class PageMonoManager : ContentsBehaviour {

	//--------------------------------------------------
	// パブリック変数
	//--------------------------------------------------
	[SerializeField]
	private TransitionComponent	pageTransition;
	public TransitionComponent 	Transitioner { get{ return pageTransition; } }
	[SerializeField]
	private Camera				mainCamera;
	public Camera MainCamera { get{ return mainCamera; } }
	[SerializeField]
	private UICamera			uiCamera;
	/// <summary>
	/// Holds the wall loader shown while a panel prepares. AddLoader and RemoveLoader test it for
	/// null, so at most one loader exists at a time.
	/// </summary>
	private LoaderView			loaderView	= null;

	/* 現在のページ情報 */
	public PageInfo CurrentPageInfo { get; private set; }

	/* 現在のPageオブジェクト */
	public PageController CurrentPage {
		get{ return this.CurrentPageInfo == null ? null : this.CurrentPageInfo.Page; }
	}

	/* 現在のPageDisplayOption */
	public PageDisplayOption CurrentPageDisplayOption {
		get{ return this.CurrentPage == null ? null : this.CurrentPage.PageDisplayOption; }
	}

	/* 現在のPageId */
	public APP_DEFINE.PAGE_ID CurrentPageId {
		get{ return this.CurrentPage == null ? APP_DEFINE.PAGE_ID.NONE : this.CurrentPage.PageDisplayOption.PageId; }
	}

	/* 現在のPanelDisplayOption */
	public PanelDisplayOption CurrentPanelOption {
		// Unlike the accessors around it, this has no null fallback, so callers need a current
		// panel to exist.
		get { return this.CurrentPanel.panelDispOpt; }
	}

	/* Panel */
	private LinkedList<PanelController> Panels {
		// The page's panel stack in push order; the last node is the panel on screen. It is null
		// when no page is loaded yet.
		get{ return this.CurrentPageInfo == null ? null : this.CurrentPageInfo.Panels; }
	}

	/* 前のPanelオブジェクト */
	public PanelController PreviousPanel {
		// Returns the node just below the top of the stack. For a stack [A, B, C] it returns B;
		// with zero or one panel it returns null.
		get { return this.Panels.Count <= 1 ? null : this.Panels.Last.Previous.Value; }
	}

	/* 前のPanelDisplayOption */
	public PanelDisplayOption PreviousPanelOption {
		get{ return this.PreviousPanel == null ? null : this.PreviousPanel.panelDispOpt; }
	}

	/* 現在のPanelオブジェクト */
	public PanelController CurrentPanel {
		// The top of the stack; this assumes a loaded page always has at least one panel.
		get{ return this.Panels == null ? null : this.Panels.Last.Value; }
	}

	/* 現在のPanelId */
	public APP_DEFINE.PANEL_ID CurrentPanelId {
		get{ return this.CurrentPanel == null ? APP_DEFINE.PANEL_ID.NONE : this.CurrentPanel.panelDispOpt.PanelId; }
	}

	/* 前の(戻った)パネルId */
	public APP_DEFINE.PANEL_ID BeforeBackPanelId { get; private set; }

	/* 通知 */
	private readonly Subject<Unit> nextSubject = new Subject<Unit>();
	/// <summary>
	/// Fires after a forward transition that ended without isError. During Back it fires after the
	/// returning panel is instantiated but before it appears.
	/// </summary>
	public IObservable<Unit> NextSubject { get{ return this.nextSubject; } }

	/* 入力ロック */
	public bool isLockInput {
		// Input counts as locked exactly when the UI camera's event mask is 0, which is the value
		// LockInput(true) writes.
		get { return 0 == this.uiCamera.eventReceiverMask; }
	}

	/// <summary>
	/// Cleared when each transition starts and set through SetError while phases run. Every phase
	/// checks it to stop early, and it suppresses the NextSubject notification.
	/// </summary>
	private bool isError = false;
	public void SetError() {
		isError = true;
	}

	/// <summary>
	/// When false, AppearCoroutine calls the scene's MemoryReset once and then sets it true.
	/// NextCoroutine clears it, but BackCoroutine sets it true up front, so going back never
	/// triggers the reset.
	/// </summary>
	private bool isMemoryReset = false;

	//--------------------------------------------------
	// パブリック関数
	//--------------------------------------------------
	public override void Awake() {
		if( null != this.uiCamera ) {
			// Captures the UI camera's own mask so that unlocking restores it rather than a fixed
			// value.
			defaultLayerMaskUICamera = uiCamera.eventReceiverMask;
		}
	}

	/// <summary>
	/// -1 sets every bit, so if no mask was captured, unlocking lets the UI camera receive events
	/// on all layers.
	/// </summary>
	int defaultLayerMaskUICamera = -1;
	private void LockInput( bool isLock ) {
		if( null != this.uiCamera ) {
			this.uiCamera.eventReceiverMask = isLock ? 0 : defaultLayerMaskUICamera;
		}
	}

	/// <summary>
	/// Each StartTransition must be matched by exactly one FinishTransition. NextCoroutine and
	/// BackCoroutine make that call on their exit paths; without it input stays locked.
	/// </summary>
	private void StartTransition() {
		ProcessIncrement();
		LockInput( true );
	}

	private void FinishTransition() {
		ProcessDecrement();
		LockInput( false );
	}

	//--------------------------------------------------
	// 次のページへ(メニュー画面からのみ)
	//--------------------------------------------------
	public void Next( AppData parameters ) {
		// Reads the ids as ints and casts them to the enums. This path always uses fade.
		this.Next( (APP_DEFINE.PAGE_ID)(int)parameters["page_id"],
		           (string)parameters["page_param"],
		           (APP_DEFINE.PANEL_ID)(int)parameters["panel_id"],
		           (string)parameters["panel_param"], true);

	}
	public void Next(APP_DEFINE.PAGE_ID pageId, string pageParameter, APP_DEFINE.PANEL_ID panelId, string panelParameter, bool fade = true) {
		PageDisplayOption pageOption = AppDisplayOptions.GetPageDisplayOption(pageId, pageParameter);
		PanelDisplayOption panelOption = AppDisplayOptions.GetPanelDisplayOption(panelId, panelParameter);
		this.Next(pageOption, panelOption, fade);
	}
	/// <summary>
	/// Options are built in the dictionary's enumeration order, and NextMultiPanelsCoroutine stacks
	/// panels in that order.
	/// </summary>
	public void NextMulti(APP_DEFINE.PAGE_ID pageId, string pageParameter, Dictionary<APP_DEFINE.PANEL_ID,string> panelParameters, bool fade = true) {
		PageDisplayOption pageOption = AppDisplayOptions.GetPageDisplayOption(pageId, pageParameter);

		List<PanelDisplayOption> list = new List<PanelDisplayOption>();
		foreach( KeyValuePair<APP_DEFINE.PANEL_ID,string> kvp in panelParameters) {
			list.Add( AppDisplayOptions.GetPanelDisplayOption(kvp.Key, kvp.Value) );
		}

		this.NextMulti(pageOption, list.ToArray(), fade);
	}

	//--------------------------------------------------
	// 次のパネルへ
	//--------------------------------------------------
	/* ページと必ずセットでのみ */
	public void Next(PageDisplayOption pageOption, bool fade = true) {
		this.Next( pageOption, null, fade );
	}

	/* パネルのみ */
	public void Next(PanelDisplayOption panelOption, bool fade = false) {
		// Panel-only steps default to no fade, unlike page steps.
		this.Next( null, panelOption, fade );
	}

	/* パネルと共に呼べる */
	public void Next(PageDisplayOption pageOption, PanelDisplayOption panelOption, bool fade = true) {
		// A null panelOption becomes a one-element array holding null; NextCoroutine handles that
		// case.
		this.NextMulti( pageOption, new PanelDisplayOption[]{ panelOption }, fade );
	}

	public void NextMulti(PageDisplayOption pageOption, PanelDisplayOption[] panelOptions, bool fade = true) {
		// A request that arrives while other work is running is dropped, not queued, and input is
		// not locked for it.
		if ( IsProcess(false, true, true, true) ) return;
		StartTransition();
		StartCoroutine( this.NextCoroutine(pageOption, panelOptions, fade) );
	}

	//--------------------------------------------------
	// 前のパネルへ戻る
	//--------------------------------------------------
	public void Back( APP_DEFINE.PANEL_ID panelId, bool fade = false ) {
		if ( IsProcess(false, true, true, true) ) return;
		// Going back needs at least two stacked panels; otherwise the call is ignored before input
		// is locked.
		if ( this.PreviousPanel == null ) return;
		StartTransition();
		StartCoroutine( this.BackCoroutine(panelId, fade) );
	}


	//====================================================================================================
	// Coroutine
	//====================================================================================================
	private IEnumerator NextCoroutine(PageDisplayOption pageOption, PanelDisplayOption[] panelOptions, bool fade) {
		// 次に進むパネルコントローラー決定したら最初に呼んでください
		if( this.CurrentPanel != null ) this.CurrentPanel.ViewActionWillTransition();

		// Per-transition state is reset before any phase runs, so an error from an earlier
		// transition cannot cancel this one.
		this.isError = false;
		this.isMemoryReset = false;
		BeforeBackPanelId = APP_DEFINE.PANEL_ID.NONE;

		// モーダル画面を片付ける
		AppMgrs.scene.HideModal(false);

		// 通常ダイアログを片付ける
		DialogManager.HideAll();
		while( null != DialogManager.Current ) yield return null;

		// SmartBeat
		this.SendToSmartBeat(pageOption, panelOptions, true, false);

		// 次の表示がページの遷移を伴うかどうか
		bool newPage = false;
		// A page change needs a real page id and an option that differs from the current page's.
		// Passing the current page's option again takes the panel-only path.
		if ( pageOption != null && !pageOption.PageId.Equals(APP_DEFINE.PAGE_ID.NONE) && !pageOption.Equals(this.CurrentPageDisplayOption) ) {
			newPage = true;
		}
		this.isError = false;

		// 複数パネルの遷移
		if( 1 < panelOptions.Length ) {
			// Two or more panel options always take the multi-panel route, whether or not the page
			// changes.
			yield return StartCoroutine( this.NextMultiPanelsCoroutine(pageOption, panelOptions, newPage) );
		} else {
			// A single-element array whose element is null reaches here as a null panel option.
			// NextPageCoroutine then falls back to the page's first panel; a panel-only step skips it.
			PanelDisplayOption panelDispOpt = ( panelOptions == null ? null : panelOptions[0] );

			// ページ + パネル
			if ( newPage ) {
				yield return StartCoroutine( this.NextPageCoroutine(pageOption, panelDispOpt, fade) );
				// パネル
			} else if ( panelDispOpt != null ) {
				yield return StartCoroutine( this.NextPanelCoroutine(panelDispOpt, fade) );
			}
		}

		// SmartBeat
		this.SendToSmartBeat(pageOption, panelOptions, false, true);

		// Next Subject
		if(!this.isError) {
			this.nextSubject.OnNext(Unit.Default);
		}
		this.isError = false;

		// Also reached when a sub-coroutine stops early on a load failure or an error, so input is
		// unlocked either way.
		FinishTransition();
	}

	/// <summary>
	/// On a page change, the page and its FirstPanelDisplayOption panel form the base of the stack,
	/// and panelOptions are appended from index 1. For options [X, Y, Z] the stack becomes [First,
	/// Y, Z]. Without a page change, every option is appended to the live stack before preparation
	/// starts.
	/// </summary>
	private IEnumerator NextMultiPanelsCoroutine(PageDisplayOption pageOption, PanelDisplayOption[] panelOptions, bool newPage) {
		// ページ
		PageController nextPage = null;
		PageController previousPage = null;

		// 情報にまとめます
		PageInfo nextPageInfo = this.CurrentPageInfo;

		if( newPage ) {
			nextPage = PrefabBehaviour.Load<PageController>( pageOption, this.tr, pageOption.PageId.ToString() );
			previousPage = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.Page );

			if( nextPage == null ) {
				yield break;
			}

			// 最初のパネル
			PanelController nextPanel = pageOption.FirstPanelDisplayOption.LoadPanelController( nextPage.PanelParent );

			// ページ遷移時に表示インスタンスのキャッシュリセット
			Cache.ResetPageCache();

			nextPageInfo = new PageInfo(nextPage, nextPanel);
		}

		int panelIndex = newPage ? 1 : 0;
		// Captured before the loop appends panels, so it is the panel that was on screen before
		// this transition.
		PanelController previousPanel = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.CurrentPanel);
		if( panelOptions != null ) {
			for( int i=panelIndex; i<panelOptions.Length; i++ ) {
				PanelDisplayOption panelDispOpt = panelOptions[i];

				// パネル生成処理
				PanelController panelController = panelDispOpt.LoadPanelController( nextPageInfo.Page.PanelParent );

				// 情報にまとめます
				nextPageInfo.Panels.AddLast(panelController);
			}

			if( newPage ) {
				// After a page change the old panels go away with the old page, so no previous
				// panel is handed to the phases.
				previousPanel = null;
			}
		}

		// Multi-panel steps fade only when the page changes.
		bool fade = newPage;

		// チェッカー
		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ロード中
		StartCoroutine( this.PrepareCoroutine(nextPageInfo.CurrentPanel, previousPanel, nextPage, previousPage, fade, coroutineChecker) );
		while( coroutineChecker.isDoing ) yield return null;
		if( this.isError ) {
			// When no page was loaded nextPage is null here. Panels already appended to an
			// existing stack stay in it.
			UtilComponent.DestroyObj( nextPage );
			yield break;
		}

		// Temporary cue sheets bound by the last transition are released and replaced by those
		// listed for the last (topmost) panel.
		AppMgrs.criAtom.RemoveAcbFiles( AppCriAtom.BIND_TYPE.TEMP );
		AppMgrs.criAtom.AddAcbFiles( panelOptions.Last().PreloadAcbFiles.ToArray(), AppCriAtom.BIND_TYPE.TEMP );
		// The new page info is committed only after preparation succeeds.
		this.CurrentPageInfo = nextPageInfo;

		if( AppMgrs.bg != null ) {
			AppMgrs.bg.SetBackground(pageOption.ActiveDot);
		}

		// Panelの深度更新
		this.UpdatePanelsDepath(this.CurrentPageInfo.CurrentPanel);

		// Panel, Page をインスタンス化
		StartCoroutine(this.InstantiateCoroutine(this.CurrentPageInfo.CurrentPanel, nextPage, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// On a page change the old page is destroyed. Otherwise the previous panel is only
		// deactivated, so Back can show it again.
		bool destroyPrevious = ( newPage );

		// BGMを停止
		if( newPage ) AppMgrs.audio.StopMusic();

		// 表示
		StartCoroutine(this.AppearCoroutine(this.CurrentPageInfo.CurrentPanel, previousPanel, nextPage, previousPage, fade, destroyPrevious, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// トランジションが終わるまで待機
		while ( this.pageTransition.status.Equals(TransitionComponent.Status.TWEENING) ) {
			yield return null;
		}

	}

	// ページ + パネル
	private IEnumerator NextPageCoroutine(PageDisplayOption pageOption, PanelDisplayOption panelOption, bool fade) {
		// 指定ページの最初のパネルをデフォルトにする
		panelOption = (panelOption ?? pageOption.FirstPanelDisplayOption);

		// 生成
		PageController nextPage = PrefabBehaviour.Load<PageController>( pageOption, this.tr, pageOption.PageId.ToString() );
		// The panel is loaded only when the page loaded, because it is parented under the page's
		// PanelParent.
		PanelController nextPanel = ( nextPage == null ? null : panelOption.LoadPanelController( nextPage.PanelParent ) );
		PageController previousPage = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.Page );
		PanelController previousPanel = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.CurrentPanel);

		// A load failure returns before any state changes; NextCoroutine still finishes and
		// unlocks input.
		if( nextPage == null || nextPanel == null ) {
			AppDebug.Log("[Page] Next page load error", AppDebug.LogType.Todo);
			yield break;
		}

		// フェードするかどうか
		fade = ( fade && this.CurrentPageInfo != null );

		// ページ遷移時に表示インスタンスのキャッシュリセット
		Cache.ResetPageCache();

		// チェッカー
		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ロード中
		StartCoroutine( this.PrepareCoroutine(nextPanel, previousPanel, nextPage, previousPage, fade, coroutineChecker) );
		while( coroutineChecker.isDoing ) yield return null;
		if( this.isError ) {
			UtilComponent.DestroyObj( nextPage );
			yield break;
		}

		AppMgrs.criAtom.RemoveAcbFiles( AppCriAtom.BIND_TYPE.TEMP );
		AppMgrs.criAtom.AddAcbFiles( panelOption.PreloadAcbFiles.ToArray(), AppCriAtom.BIND_TYPE.TEMP );
		// Replacing PageInfo drops the old panel stack. The new page starts with a single panel.
		this.CurrentPageInfo = new PageInfo(nextPage, nextPanel);

		// インスタンス化
		yield return StartCoroutine(this.InstantiateCoroutine(nextPanel, nextPage, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// BGMを停止
		AppMgrs.audio.StopMusic();

		// With destroy true, AppearCoroutine destroys the previous page object, or the previous
		// panel if there was no page.
		yield return StartCoroutine(this.AppearCoroutine(nextPanel, previousPanel, nextPage, previousPage, fade, true, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		if( AppMgrs.bg != null ) {
			AppMgrs.bg.SetBackground(pageOption.ActiveDot);
		}

		// トランジションが終わるまで待機
		while ( this.pageTransition.status.Equals(TransitionComponent.Status.TWEENING) ) {
			yield return null;
		}

	}

	/// <summary>
	/// Pushes one panel onto the current page's stack and keeps the previous panel alive but
	/// hidden. This needs a loaded page, because CurrentPageInfo.Page is read before any null
	/// check.
	/// </summary>
	private IEnumerator NextPanelCoroutine(PanelDisplayOption panelOption, bool fade = false) {
		// 生成
		PanelController nextPanel = panelOption.LoadPanelController( this.CurrentPageInfo.Page.PanelParent );
		PanelController previousPanel = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.CurrentPanel );

		if( nextPanel == null ) {
			AppDebug.Log("[Page] Next panel load error", AppDebug.LogType.Todo);
			yield break;
		}

		// チェッカー
		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ロード中
		StartCoroutine( this.PrepareCoroutine(nextPanel, previousPanel, null, null, fade, coroutineChecker) );
		while( coroutineChecker.isDoing ) yield return null;
		if( this.isError ) {
			// The stack is unchanged on error, because the panel is appended only after
			// preparation.
			UtilComponent.DestroyObj( nextPanel );
			yield break;
		}

		// No cue sheets are released here, so the new panel's sheets are bound on top of those
		// already bound.
		AppMgrs.criAtom.AddAcbFiles( panelOption.PreloadAcbFiles.ToArray(), AppCriAtom.BIND_TYPE.TEMP );
		this.CurrentPageInfo.Panels.AddLast(nextPanel);

		// Panelの深度更新
		this.UpdatePanelsDepath(nextPanel);

		// Panel, Page を表示
		yield return StartCoroutine(this.InstantiateCoroutine(nextPanel, null, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// destroy is false, so the previous panel is deactivated rather than destroyed.
		yield return StartCoroutine(this.AppearCoroutine(nextPanel, previousPanel, null, null, fade, false, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// トランジションが終わるまで待機
		while ( this.pageTransition.status.Equals(TransitionComponent.Status.TWEENING) ) {
			yield return null;
		}
	}

	/// <summary>
	/// Pops the top panel and shows the one beneath it, or unwinds down to a requested panel id.
	/// </summary>
	private IEnumerator BackCoroutine(APP_DEFINE.PANEL_ID panelId, bool fade = false) {
		this.isError = false;
		// Set true up front so AppearCoroutine skips the scene memory reset when going back.
		this.isMemoryReset = true;

		this.BeforeBackPanelId = CurrentPanelId;

		PanelController previousPanel = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.CurrentPanel );
		// Back already checked that at least two panels are stacked, so Previous exists here.
		PanelController nextPanel = this.CurrentPageInfo.Panels.Last.Previous.Value;

		// フェードするかどうか
		if(!fade) fade = !nextPanel.despleyed;

		/* ループを避けるため実行順序はココ */
		if( previousPanel != null) previousPanel.PanelWillBack();

		// チェッカー
		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ロード中
		StartCoroutine( this.PrepareCoroutine(nextPanel, previousPanel, null, null, fade, coroutineChecker) );
		while( coroutineChecker.isDoing ) yield return null;
		// This path calls FinishTransition itself, because it leaves before the FinishTransition
		// at the end.
		if( this.isError ) {
			FinishTransition();
			yield break;
		}

		// 指定したパネルを最初に表示する場合は、前までのパネルを順に削除する
		if( APP_DEFINE.PANEL_ID.NONE != panelId && this.CurrentPageInfo.Panels.Take( this.CurrentPageInfo.Panels.Count - 1 ).Any( p => p.panelDispOpt.PanelId == panelId ) ) {
			// This removes panels from the top of the stack until the panel under the top has the
			// requested id. Every pass destroys one panel, and an id that is not below the top of
			// the stack skips this loop.
			while ( panelId != nextPanel.panelDispOpt.PanelId ) {
				// Worked example: for a stack [A, B, C, D] and panelId B, the first pass removes
				// D, then C is on top with B under it, so the loop stops. The removal after the
				// loop takes C off the stack, and AppearCoroutine destroys it.
				this.CurrentPageInfo.Panels.Remove(previousPanel);
				UtilComponent.DestroyObj(previousPanel.gameObject);

				previousPanel = ( this.CurrentPageInfo == null ? null : this.CurrentPageInfo.CurrentPanel );
				nextPanel = this.CurrentPageInfo.Panels.Last.Previous.Value;
			}
		}

		// 現在のパネル
		this.CurrentPageInfo.Panels.Remove(previousPanel);

		// Panelインスタンス化
		yield return StartCoroutine(this.InstantiateCoroutine(nextPanel, null, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// 戻りすぎた後にFindPanelする時に戻っているかの判定はこの位置
		this.nextSubject.OnNext(Unit.Default);

		// Panel表示
		yield return StartCoroutine(this.AppearCoroutine(nextPanel, previousPanel, null, null, fade, true, coroutineChecker));
		while( coroutineChecker.isDoing ) yield return null;

		// トランジションが終わるまで待機
		while ( this.pageTransition.status.Equals(TransitionComponent.Status.TWEENING) ) {
			yield return null;
		}

		// Reached only on success; the error path finishes earlier.
		FinishTransition();
	}

	//--------------------------------------------------
	// 内部処理
	//--------------------------------------------------
	private IEnumerator PrepareCoroutine(PanelController nextPanel, PanelController previousPanel, PageController nextPage, PageController previousPage, bool fade, CoroutineChecker checker) {
		// Marks the caller's checker as busy. Every exit path below calls End, or the caller would
		// wait forever.
		checker.Start();

		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ページ: あれば
		StartCoroutine( this.PrepPrefab( nextPage, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		// パネル
		StartCoroutine( this.PrepPrefab( nextPanel, coroutineChecker) );
		// The loader appears only once panel prep takes at least a frame. Repeated AddLoader calls
		// return early while a loader exists.
		while( coroutineChecker.isDoing ) {
			this.AddLoader();
			yield return null;
		}

		if( this.isError ) {
			this.RemoveLoader();
			checker.End();
			yield break;
		}

		// 事前DL
		if( Cache.isDbDownloadEnd && Cache.user.param.isActive ) {
			// Pre-download runs only after the database download has finished and the user is
			// active. The saved md5 values are written once it completes.
			nextPanel.PreDownload();
			while( nextPanel.IsPreDownloading ) yield return null;

			// md5を保存
			Cache.kvsSystem.SaveMd5Value();
		}

		if( this.isError ) {
			this.RemoveLoader();
			checker.End();
			yield break;
		}

		// With fade on, the transition's OpenIE runs to completion before old content disappears.
		// AppearCoroutine later calls Close.
		if( fade ) {
			yield return StartCoroutine( this.pageTransition.OpenIE(this.pageTransition.baseColor, null) );
		}

		// 即終了
		this.RemoveLoader();

		// 破棄
		StartCoroutine( this.DisappearPrefab( previousPanel, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		// The panel disappears before the page. For panel-only transitions previousPage is null.
		StartCoroutine( this.DisappearPrefab( previousPage, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		// トランジションが終わるまで待機
		while ( this.pageTransition.status.Equals(TransitionComponent.Status.TWEENING) ) {
			yield return null;
		}

		checker.End();
	}

	/// <summary>
	/// Instantiates the page first, then the panel. An error after the page step skips the panel.
	/// </summary>
	private IEnumerator InstantiateCoroutine(PanelController nextPanel, PageController nextPage, CoroutineChecker checker) {
		checker.Start();

		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ページ: あれば
		StartCoroutine( this.InstantPrefab( nextPage, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		if( this.isError ) {
			checker.End();
			yield break;
		}

		// パネル
		StartCoroutine( this.InstantPrefab( nextPanel, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		checker.End();
	}

	private IEnumerator AppearCoroutine(PanelController nextPanel, PanelController previousPanel, PageController nextPage, PageController previousPage, bool fade, bool destroy, CoroutineChecker checker) {
		checker.Start();

		// Panelの深度更新
		this.UpdatePanelsDepath(nextPanel);

		// 開く
		if( fade ) {
			// A short wait through UtilComponent.WaitForFPS comes before the transition closes.
			yield return StartCoroutine( UtilComponent.WaitForFPS(0.0f, 5) );
			this.pageTransition.Close();
		}

		// BGM
		AppMgrs.audio.PlayBgm(nextPanel.panelDispOpt.BgmId);

		CoroutineChecker coroutineChecker = new CoroutineChecker();

		// ページ: あれば
		StartCoroutine( this.AppearPrefab( nextPage, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		// パネル
		StartCoroutine( this.AppearPrefab( nextPanel, coroutineChecker ) );
		while( coroutineChecker.isDoing ) yield return null;

		// BGMボリューム戻し
		if(Cache.isDbDownloadEnd && AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume < Cache.kvsOption.bgmVolume)
		{
			// The BGM fades back in only when its current volume is below the volume saved in the
			// options.
			AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).FadeIn(0.5f);
		}

		// ヘッダー・フッター
		AppMgrs.scene.headerCtrl.UpdateHeader(nextPanel.panelDispOpt);
		AppMgrs.scene.footerCtrl.UpdateFooter(nextPanel.panelDispOpt);

		// 非遷移先は消す
		if( !destroy ) {
			// Deactivation keeps the panel in the stack so Back can show it again.
			UtilComponent.SetActive( previousPanel, false );
		} else if( previousPage != null ) {
			// When a previous page exists, only the page object is destroyed; the previous panel
			// is not destroyed separately.
			UtilComponent.DestroyObj( previousPage.gameObject );
		} else if( previousPanel != null ) {
			UtilComponent.DestroyObj( previousPanel.gameObject );
		}

		if(!this.isMemoryReset) {
			this.isMemoryReset = true;
			// Runs at most once per forward transition, after the first appear.
			AppMgrs.scene.MemoryReset();
		}

		checker.End();
	}


	//--------------------------------------------------
	// 内部処理：Utilメソッド
	//--------------------------------------------------
	private void SendToSmartBeat(PageDisplayOption pageOption, PanelDisplayOption[] panelOptions, bool updateNext = true, bool updateCurrent = true) {
		string panelName = string.Empty;
		APP_DEFINE.PAGE_ID pageId = APP_DEFINE.PAGE_ID.NONE;
		if( pageOption != null ) {
			pageId = pageOption.PageId;
		}
		string panelIds = string.Empty;
		foreach( PanelDisplayOption panelOption in panelOptions ) {
			if( panelOption == null ) continue;
			panelIds += panelOption.PanelId.ToString();
			panelIds += ",";
		}
		// Example: page NONE and options [null, P1] give "PageId:[NONE]---PnaelIds:[P1,]". Null
		// options are skipped, and each id keeps a trailing comma.
		panelName = string.Format("PageId:[{0}]---PnaelIds:[{1}]", pageId.ToString(), panelIds);

		// At the start, NextPanel holds the target. At the end, NextPanel is cleared and
		// CurrentPanel is set.
		if( updateNext ) {
			SmartBeat.SmartBeat.addExtraData("NextPanel", panelName);
		} else {
			SmartBeat.SmartBeat.addExtraData("NextPanel", string.Empty);
		}
		if( updateCurrent ) {
			SmartBeat.SmartBeat.addExtraData("CurrentPanel", panelName);
		}
	}

	/// <summary>
	/// Normalises every UIPanel depth in every stacked panel to its value mod 100, then adds 100
	/// for the target panel's UIPanels. For example, 105 in a non-target panel becomes 5, and 5 in
	/// the target becomes 105, keeping the target drawn above the rest.
	/// </summary>
	private void UpdatePanelsDepath( PanelController targetPanel ) {
		foreach(PanelController panelController in CurrentPageInfo.Panels) {
			UIPanel[] panels = panelController.GetComponentsInChildren<UIPanel>(true) as UIPanel[];
			foreach(UIPanel panel in panels) {
				int depth = panel.depth % 100;
				if( targetPanel.Equals(panelController) ) {
					depth += 100;
				}
				panel.depth = depth;
			}
		}
	}

	private void AddLoader() {
		if( this.loaderView != null ) return;
		// The loader is parented under the dialog display camera and initialised with zero and
		// empty values.
		this.loaderView = PrefabBehaviour.Load<LoaderView>(PREFAB_PATH.LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.WALL], DialogManager.DisplayCamera.transform, null);
		this.loaderView.Init( 0, 0, 0f, 0f, string.Empty, string.Empty );
		this.loaderView.ViewWillApper();
	}
	private void RemoveLoader() {
		if( this.loaderView == null ) return;
		// The view is told it will be destroyed and the reference is dropped, so the next
		// AddLoader creates a fresh one.
		this.loaderView.ViewWillDestroy();
		this.loaderView = null;
	}

	public T GetCurrentPanelOption<T>() where T : PanelDisplayOption {
		// Converts the current panel's option to the requested subtype through
		// DisplayOption.CastDisplayOption.
		return DisplayOption.CastDisplayOption<T>(CurrentPanelOption);
	}

}
