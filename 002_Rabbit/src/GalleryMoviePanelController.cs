/*
 * Shows the gallery movie list and plays a movie over it. The user's movie data reply builds one
 * list page and scroll point per page. Selecting a movie hides the list, prepares the player and
 * starts a fade-in. Update polls the player status each frame: Playing restores the movie's scale,
 * PlayEnd starts the fade-out, and Stop tears the movie down. onceFlg pairs PrepStopMovie with
 * DeleteMovie so each runs once per playback even though Update calls them every frame.
 */
using System;

using UnityEngine;
using System.Collections.Generic;

public class GalleryMoviePanelController : PanelController {
	//--- パブリック -------------------------------------
	public UIGrid list;
	public GameObject movieStopBtnObj;
	public TweenAlpha fadeInTeAlp;
	public UISprite fadeInSpr;
	public TweenAlpha fadeOutTeAlp;
	public UISprite fadeInOutSpr;
	public GameObject textureObj;
	public GameObject movieObj;
	public CriManaMovieController manaPlayer;
	public ScrollPointComponent scrollPoint;
	public SpriteSwitchingComponent scrollItemBase;
	//--- プライベート -------------------------------------
	Vector3 startMovieLocalScale;
	// 監視することを現在参照に持たせている
	private GameObject activeObj;
	// ムービーを初めてながすときだけDeleteMovieを通すため
	private bool onceFlg = true;

	// ビュー側からのアクション
	protected override void ViewActionPrep() {
		// ムービーがでかくともないよう初めに最小化
		startMovieLocalScale = movieObj.transform.localScale;
		// Zero scale hides the movie until Update sees Playing and restores startMovieLocalScale.
		movieObj.transform.localScale = Vector3.zero;
		// ちゃんと立ち上がります関数に飛ばないと仕方が無いケース
		// ユーザーのムービーデータを現在一覧で取得するアレ
		ApiGetUserMovieData();
	}
	// ムービー選択
	private void SelectMovieBtn(int movieId) {
		// 再生中の場合はボタンを抑制したい
		if (manaPlayer.player.status == CriMana.Player.Status.Playing) { return; }

		// The list and texture are hidden before the movie is prepared.
		list.gameObject.SetActive(false);
		textureObj.SetActive(false);
		StartMovie(movieId);
	}
	// ムービー開始準備
	private void StartMovie(int movieId) {
		AppDebug.Log("テストムービ", AppDebug.LogType.Todo);
		string moviePath = "cri_usm/utapri_live480x360.usm";
		// ムービーをセットしてやる
		InitMovie(moviePath, false);
		// アニメーションの切り替え座標
		fadeInTeAlp.gameObject.SetActive(true);
		// Starts a 0.5f alpha tween on the fade-in object.
		UITweener.Begin<TweenAlpha>(fadeInTeAlp.gameObject, 0.5f);
	}
	// ムービー初期化
	private void InitMovie(string moviePath, bool isLoop) {
		//ボタンを見せないぜ！！！
		AppMgrs.scene.SwitchHeaderFooter(true, true);
		manaPlayer.moviePath = moviePath;
		manaPlayer.loop = isLoop;
		// Prepare only readies the player; playback starts in PlayMovie.
		manaPlayer.player.Prepare();
	}
	// ムービー再生
	public void PlayMovie() {
		// Shows the stop button and movie object before playback; Update enlarges the movie once
		// the status is Playing.
		movieStopBtnObj.SetActive(true);
		movieObj.SetActive(true);
		manaPlayer.Play();
	}
	// ムービー止める準備
	public void PrepStopMovie() {
		// Runs only while onceFlg is true and then clears it, so a PlayEnd status seen on many
		// frames triggers one fade-out.
		if (!onceFlg) { return; }

		onceFlg = false;
		// アニメーションの切り替え座標
		fadeOutTeAlp.gameObject.SetActive(true);
		UITweener.Begin<TweenAlpha>(fadeOutTeAlp.gameObject, 1f);
	}

	// ムービーのfadeout終了
	public void FadeOutFinished() {
		// After the fade-out the list is shown again and StopMovie is scheduled with a 1f wait.
		list.gameObject.SetActive(true);
		textureObj.gameObject.SetActive(true);
		CallbackWaitForSeconds(StopMovie, 1f);
	}
	// ムービー止める
	private void StopMovie() {
		AppMgrs.scene.SwitchHeaderFooter(true, true);
		// The fade-in sprite is reset to alpha 0 and hidden so it is cleared for the next movie.
		fadeInSpr.alpha = 0;
		fadeInTeAlp.gameObject.SetActive(false);
		// Stopping the player leads Update to see Stop and call DeleteMovie.
		manaPlayer.Stop();
	}

	// ムービー破棄
	private void DeleteMovie() {
		// ムービーを止める挙動準備の重複を防ぐ
		if (onceFlg) { return; }

		// Runs only after PrepStopMovie cleared onceFlg, then sets it back, so a Stop status
		// polled every frame tears down once. Before any movie has played, onceFlg is true, so the
		// initial Stop status does nothing.
		onceFlg = true;
		// ムービーがでかくともないよう初めに最小化
		movieObj.transform.localScale = Vector3.zero;
		movieStopBtnObj.SetActive(false);
		movieObj.SetActive(false);
		// Renderer resources are released, and the fade-out overlay is reset to alpha 0 and
		// hidden.
		manaPlayer.player.DisposeRendererResource();
		// fade Out
		fadeOutTeAlp.alpha = 0f;
		fadeOutTeAlp.gameObject.SetActive(false);
	}
	// スクロールインスタンスの取得
	private void InstantiateList(AppData userMovieData) {
		// 何ページまで作るかを29分を配置するためのアレ
		int pageLength = (int)Math.Ceiling((float)Cache.mst.movie.Count / 6);
		scrollPoint.points = new SpriteSwitchingComponent[pageLength];
		// Pages are numbered from 1. The page number names the view, and InitScrollPoint stores
		// its point at page - 1.
		for (int i = 1; i <= pageLength; i++) {
			// ビューのスクロールの点々
			InitScrollPoint(i);
			// ビュー側の設定
			GalleryMovieListView movieNode = PrefabBehaviour.Load<GalleryMovieListView>(PREFAB_PATH.PARTS.GALLERY.MOVIE_DATA_VIEW_PANEL, 
				list.gameObject.transform, i.ToString());
			// ビヘイビアインスタンス＆ラベル更新 ＆ そのページで表示するユーザーのムービーデータ&クリックイベント
			movieNode.InstantiateMovieList(i, userMovieData, SelectMovieBtn);
			movieNode.ViewWillApper();
		}
		// リストの再配置
		list.Reposition();

		// ビュー側の準備ができた状態
		ViewPreped();
	}

	private void InitScrollPoint(int page) {
		SpriteSwitchingComponent obj = Instantiate(scrollItemBase) as SpriteSwitchingComponent;
		Vector3 vec = obj.transform.localScale;
		Vector3 vecLocal = obj.transform.localPosition;

		// Local scale and position are restored after reparenting because assigning
		// transform.parent keeps the world transform.
		obj.transform.parent = scrollPoint.transform;
		obj.gameObject.name += page.ToString();
		obj.transform.localScale = vec;
		obj.transform.localPosition = vecLocal;
		obj.gameObject.SetActive(true);
		scrollPoint.points[page - 1] = obj;
	}

	//--- ライフサイクル
	public void Update() {
		// ムービープレーヤーを停止したかどうか
		// WARNING Update内に書くのはアセホ都合
		if (manaPlayer.player.status == CriMana.Player.Status.Stop) {
			DeleteMovie();
		}

		// movieさいせいちゅうの場合に最大化
		if (manaPlayer.player.status == CriMana.Player.Status.Playing) {
			movieObj.transform.localScale = startMovieLocalScale;
		}

		// 再生終了の場合に止める準備
		if (manaPlayer.player.status == CriMana.Player.Status.PlayEnd) {
			PrepStopMovie();
		}

		// センターオンチャイルドのオブジェクトを取得
		GameObject obj = list.GetComponent<UICenterOnChild>().centeredObject;
		// When the centered page changes, the scroll point switches to that page's index.
		if (obj != activeObj) {
			activeObj = obj;
			GalleryMovieListView view = activeObj.GetComponent<GalleryMovieListView>();
			// スクロール状態の切り替え
			scrollPoint.SwitchingPoint(view.index);
		}
	}
	// APIをまたまた呼び出すので気を付けて無限ループ
	private void ApiGetUserMovieData() {
		// Success goes to ApiSuccessGetUserMovieData, which builds the list; errors go to
		// ApiErrorViewApper.
		var param = new Dictionary<object, object>();
		var api = new ApiAccess("user/gallery/movie/index", param, ApiSuccessGetUserMovieData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	// ムービーデータの取得
	private void ApiSuccessGetUserMovieData(Access access, AppData resultData) {
		// ユーザーのもってるムービー情報
		AppData movieData = resultData["action"]["movie_data"];
		// The list is built from the movie_data section of the reply.
		InstantiateList(movieData);
		// ビュー側の準備ができた状態
		ViewPreped();
	}
}
