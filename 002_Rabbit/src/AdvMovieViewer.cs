/*
 * Plays a full-screen movie driven by an Animator. The start trigger runs an animation whose
 * events call AnimEventPrepMovie, which loads the file and holds it paused on Ready.
 * AnimEventPlayMovie then unpauses it once preparation has finished. When playback ends, the end
 * trigger fires, and AnimEventCallBack hands control back through the callback given to Init. A
 * skip dialog can jump the Animator straight to its skip state.
 */
using System;
using System.Collections;
using CriMana;

/// <summary>
/// 専用プレイヤーの下へシームレスにムービーを再生できるようにするスクリプト
/// </summary>
public class AdvMovieViewer : PrefabBehaviour 
{
	private Action endCallback;
	public  CriManaMovieController criManaPlayer;
	public  string filePath;

    public string strStartTrigger = "StartPrepare";
    public string strEndTrigger = "PlayEnd";
    
	public UnityEngine.Animator movieViewAnimator;

    /// <summary>
    /// Set only when PrepMovie has the player prepared and paused; PrepCheck waits on it before
    /// unpausing.
    /// </summary>
    private bool isMoviePrep;           // ムービーのロード状況チェック
    /// <summary>
    /// Also blocks skipping: it is true for the first 2 seconds after the view appears and while
    /// the skip dialog is open.
    /// </summary>
    private bool isMovieSkip;           // ムービースキップ状態チェック

    protected override void ViewActionWillApper()
    {
        movieViewAnimator.SetTrigger( strStartTrigger);

        isMovieSkip = true;
        CallbackWaitForSeconds( () => {
            isMovieSkip = false;
        }, 2.0f);

		ViewDidApper();
    }

	
	/// <summary>
	/// Must be called before the Animator events fire, since they use filePath and endCallback.
	/// </summary>
	public void Init( string fileName, Action endCallback)
	{
		filePath				= APP_DEFINE.FILE.GetTempPath( APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, fileName);
		this.endCallback		= endCallback;
	}
	
	public void Play()
	{
		// With no file there is nothing to play, so the caller's callback runs at once.
		if ( string.IsNullOrEmpty(filePath))
		{
			endCallback();
			return;
		}

        StartCoroutine( PrepCheck());
	}

    public void OnMovieSkip()
    {
        if ( isMovieSkip)
        {
            return;
        }
        isMovieSkip = true;

        // ここにスキップボタンのダイアログの表示
        DialogManager.Show<ButtonStandardDialogController>().SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO)							                // ボタンは２択
							    .SetMessage( MST_MESSAGE.STORY.MOVIE_SKIP_CHECK, 0)										// 文章はFormatからだす
							    .SetDecideButton( MST_MESSAGE.STORY.SKIP, APP_DEFINE.SE_ID.DONE,
                                    (object[] _) => {movieViewAnimator.SetTrigger( "isSkip");})
                                .SetCancelButton( MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL,
                                    (object[] modalBtnOpt) => { isMovieSkip = false;}, 0);
    }

    public void AnimEventPrepMovie()
    {
        StartCoroutine( PrepMovie( filePath));
    }

    public void AnimEventPlayMovie()
    {
        Play();
    } 

    public void AnimEventPlayEnd()
    {
        
    }

    public void AnimEventCallBack()
    {
        endCallback();
    }
    

	/**
	 * ムービー再生のセット
	 */
	private IEnumerator PrepMovie(string filePath, bool isLoop = false)
	{
        isMoviePrep = false;
		// プレイヤー設定
		if (criManaPlayer == null || string.IsNullOrEmpty(filePath))
		{
			// isMoviePrep stays false here, so a PrepCheck already running keeps waiting.
			yield break;
		}

		// After SetFile, the player is polled every frame until it reports Ready. It is then
		// started and paused at once, so that unpausing later starts playback without a load
		// delay.
		criManaPlayer.player.SetFile(null, filePath, Player.SetMode.New);
		criManaPlayer.player.Loop( isLoop); 

		criManaPlayer.player.Prepare();
		yield return null; //1フレーム待つ

		while (criManaPlayer.player.status != Player.Status.Ready) 
		{
			yield return null; //1フレーム待つ
		}

        // 再生準備
		criManaPlayer.Play();
		criManaPlayer.Pause(true);

        isMoviePrep = true;
    }
    
    /**
     * ムービー再生準備完了チェック
     */
    private IEnumerator PrepCheck()
    {
        yield return null; //1フレーム待つ

		while (!isMoviePrep) 
		{
			yield return null; //1フレーム待つ
		}

		criManaPlayer.Pause(false);

        StartCoroutine( CheckPlayMovie());
    }

    /**
     * ムービー再生状態終了のチェック
     */
    private IEnumerator CheckPlayMovie()
    {
        yield return null; //1フレーム待つ
		// Playback end is polled once per frame, then the Animator is told to play its closing
		// animation.
		while (true) 
		{
			if (criManaPlayer.player.status == Player.Status.PlayEnd) 
			{
				break;
			}
			yield return null; //1フレーム待つ
		}

        movieViewAnimator.SetTrigger( strEndTrigger);
    }
}
