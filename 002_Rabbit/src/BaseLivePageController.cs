using UnityEngine;

/// <summary>
/// ライブ選択系統ページコントローラのベース
/// </summary>
public class BaseLivePageController : PageController
{
	[SerializeField]
	protected StageDataView selectStageDataView;

	[SerializeField]
	protected MusicDataView selectMusicDataView;

	[SerializeField]
	protected AttributeRateDataView selectAttributeDataView;

	[SerializeField]
	protected LiveSelectPlayMusicController playBGMController;

	//消費コスト表示
	[SerializeField]
	protected NeedCostView needCostView;

	// 選択中のステージ
	protected MstStageData selectStageData;

	private int playingBgmId;

	/// <summary>
	/// ステージを初期化.
	/// </summary>
	/// <param name="stageData">Stage data.</param>
	public virtual void InitLivePage(MstStageData stageData, MstStageGroupData stageGroupData)
	{
	}

	/// <summary>
	/// 共通のステージ・楽曲・属性
	/// </summary>
	/// <param name="stageData">Stage data.</param>
	public virtual void InitStageData(MstStageData stageData, MstStageGroupData stageGroupData)
	{
		// The cost view is refreshed on every call, even when the stage has not changed.
		InitNeedCostView(stageData);

		// ステージ選択が変更された場合だけ動作を行う
		if (this.selectStageData != null && this.selectStageData.stage_id == stageData.stage_id)
		{
			return;
		}
		//ステージ毎の楽曲を参照
		MstMusicData music = Cache.mst.music[stageGroupData.music_id];

		// ステージ
		if (this.selectStageDataView != null)
		{
			selectStageDataView.Init( stageData );
		}

		// 楽曲
		if (this.selectMusicDataView != null)
		{
			this.selectMusicDataView.SetStageNameFormat(MST_MESSAGE.LIVE.MUSIC_NAME, MST_MESSAGE.LIVE.TEAM_NAME);
			this.selectMusicDataView.Init( music );
		}

		// 属性
		if (this.selectAttributeDataView != null)
		{
			this.selectAttributeDataView.Init( stageGroupData );
		}

		InitLivePage(stageData, stageGroupData);

		// The stage is recorded only after all the inits, so an exception above leaves the old
		// selection.
		selectStageData = stageData;
	}

	protected virtual void InitNeedCostView(MstStageData stageData)
	{
		// The cost is shown for a count of 1.
		needCostView.Init(stageData, 1);
	}

	/// <summary>
	/// サムネイル画像トグル
	/// </summary>
	/// <param name="isApear">If set to <c>true</c> is apear.</param>
	public virtual void StageApear(bool isApear)
	{
	}

	/// <summary>
	/// BGM再生
	/// </summary>
	/// <param name="musicId">Music identifier.</param>
	public void PlayBGM(int musicId)
	{
		// 同じ曲でBGMが再生中であれば変えない
		if (playingBgmId == musicId)
		{
			return;
		}

		// ステージの曲情報ではない場合動作しない
		if (!Cache.mst.music.ContainsKey(musicId))
		{
			return;
		}

		MstMusicData music = Cache.mst.music[musicId];

		// ※同じ場所に二つ以上のコンポーネントは付与できない。
		// 親オブジェクトを寄せるのは管理が煩雑になるので
		if (this.playBGMController == null)
		{
			// A controller is created on demand as a child object when the serialized field is
			// empty.
			var obj = new GameObject("BgmController");
			obj.transform.parent = transform;
			playBGMController = obj.AddComponent<LiveSelectPlayMusicController>();
		}

		// The id is stored only when the song exists in the master data, so a missing id doesn't
		// block later requests.
		playingBgmId = musicId;
		this.playBGMController.ChangeBGM(music);
	}

	/// <summary>
	/// 音楽を止める
	/// </summary>
	public void StopBGM( ){
		playingBgmId = 0;
		if( playBGMController != null ){
			playBGMController.StopMusic();
		}
	}

	/// <summary>
	/// 音楽フェードアウト
	/// </summary>
	public void FadeOutBGM( float fadeTime = 0.5f ){
		playingBgmId = 0;
		if( playBGMController != null )
		{
			playBGMController.FadeOutMusic( fadeTime );
		}
	}

	/// <summary>
	/// データを初期化する
	/// 画面を行き来する場合
	/// </summary>
	public void ResetStageData()
	{
		this.selectStageData = null;
	}

	public void ResetBGM()
	{
		playingBgmId = 0;
		if (this.playBGMController != null)
		{
			// The controller is cleared and playingBgmId is reset, so PlayBGM with the same id
			// plays again.
			this.playBGMController.Clear();
		}
	}
}
