/*
 * Debug panel of test actions on user data. Several buttons only open another modal: tutorial
 * step, test user, stage release and story release. Others call test APIs: one whose success only
 * logs, a friend add that confirms in a message modal, and a rank change. The rank change reads
 * the new rank from a text input modal and shows the before and after ranks. Pseudo uninstall and
 * database deletion share the same resets of local and user state, then run the cache clear
 * coroutine. Two reset buttons clear stored tutorial and side story flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テスト用のユーザーデータを設定用のページ
/// </summary>
public class DebugUserPanelController : PanelController
{
	/// <summary>
	/// 未ログインの状態にする
	/// </summary>
	public void PseudoUnInstall()
	{
		// Sign-up state, startup flags and both the user and local stores are reset before the
		// cache clear starts. False is passed here, whereas OnDeleteDB passes true.
		Cache.kvsLocal.singuped = 0;
		Cache.isStartUpFlg = false;
		Cache.isDbDownloadEnd = false;
		Cache.kvsUser.Reset();
		Cache.kvsLocal.Reset();

		StartCoroutine(AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(false));
	}

	/// <summary>
	/// user_idを現在表示しているuser_idに変化させる
	/// </summary>
	public void OnCheckUserId()
	{
		IDictionary<object, object> dataDic = new Dictionary<object, object>(){};
		// The response is not read; success only writes a log line.
		var api = new ApiAccess("test/user/index", dataDic, (s, a) =>
		{
			AppDebug.Log("user_idをslackに通知");
		});
		AppMgrs.access.AccessSet(api);
	}

	/// <summary>
	/// チュートリアルのステップを変更
	/// </summary>
	public void OnPushTutorialStep()
	{
		var mdo = new ModalDisplayOption(PREFAB_PATH.MODAL.TUTORIAL_STEP_TEST_MODAL, false);
		AppMgrs.scene.ShowModal(mdo);
	}

	/// <summary>
	/// サブチュートリアルの既読フラグをリセット
	/// </summary>
	public void ResetSubTutorial()
	{
		Cache.kvsUser.RemoveKey(AppKvsUser.KEY.LOOKED_SUB_TUTORIAL);
		Cache.kvsUser.RemoveKey(AppKvsUser.KEY.LOOKED_EVENT_SUB_TUTORIAL);
	}

	/// <summary>
	/// 番外編effect再生済みフラグを未再生に
	/// </summary>
	public void ResetSideStoryEffect ()
	{
		// The stored value is replaced with the TreeData.Map value.
		Cache.kvsUser.kvsData[AppKvsUser.KEY.LOOKED_SIDE_STORY_EFFECT] = (AppData)TreeData.Map;
	}

	/// <summary>
	/// ユーザー情報検索用ボタンをクリック
	/// </summary>
	public void OnClickTestUserSetButton ()
	{
		//モーダルウィンドウのパラメータ
		var mdo = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_TEST_USER_SET, false);
		//モーダルウィンドウ表示
		AppMgrs.scene.ShowModal (mdo);
	}

	/// <summary>
	/// ランクアップボタン クリック
	/// </summary>
	public void OnClickUserRankUpButton()
	{
		//以下モーダルウィンドウのパラメータ作成
		var mdo = new ModalDisplayOption (PREFAB_PATH.MODAL.TEXT_INPUT_MODAL, false);
		mdo.option["message"] = "変更後のランクを入力\n※現在のランクより大きい値で入力";
		mdo.option["inputText"] = "0";
		mdo.option["inputType"] = UIInput.KeyboardType.NumberPad;
		//決定ボタンアクション設定
		mdo.action[BTN_TYPE.DONE] = new ModalBtnOption (
			MESSAGE_DEFINE.BUTTON.DONE,
			APP_DEFINE.SE_ID.DONE,
			(_modalDispOpt) => {
				// mdo.Modal is read when DONE is pressed, by which time the input modal is shown.
				// Its label text is sent as after_rank without conversion.
				TextInputModalController controller = (TextInputModalController)mdo.Modal;
				//テキスト入力ウィンドウ側で0以下の値を入力はできないので0以下対策はやっていない

				IDictionary<object, object> dataDic = new Dictionary<object, object>() {
					{"after_rank", controller.uiInput.label.text}
				};
				var api = new ApiAccess("test/user/rankup", dataDic, (s, a) =>
				{
					// before_rank and after_rank from the response fill the confirmation message.
					AppData rankUpData = a["action"]["rank_up_data"];
					//確認メッセージ表示
					var nextModalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
					nextModalDispOpt.option["message"] = string.Format("ランクを{0}→{1}に変更。\n",
						(string)rankUpData["before_rank"],
						(string)rankUpData["after_rank"]
					);
					AppMgrs.scene.ShowModal (nextModalDispOpt);
				});
				AppMgrs.access.AccessSet(api);
			}
		);
		//以下モーダルウィンドウ表示
		AppMgrs.scene.ShowModal (mdo);
	}

	/// <summary>
	/// ステージリリースボタン クリック
	/// </summary>
	public void OnClickStageReleaseButton()
	{
		//以下モーダルウィンドウのパラメータ作成
		var mdo = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_STAGE_RELEASE, false);
		//以下モーダルウィンドウ表示
		AppMgrs.scene.ShowModal (mdo);
	}

	/// <summary>
	/// フレンドを追加する
	/// </summary>
	public void OnClickAddFriendButton()
	{
		IDictionary<object, object> dataDic = new Dictionary<object, object>(){};
		// A message modal confirms success; the response itself is not read.
		var api = new ApiAccess("test/friend/index", dataDic, (s, a) =>
		{
			//確認メッセージ表示
			var nextModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
			nextModalDispOpt.option["message"] = "フレンドの追加に成功しました";

			AppMgrs.scene.ShowModal(nextModalDispOpt);
		});
		AppMgrs.access.AccessSet(api);
	}

	/// <summary>
	/// ストーリー全てリリース
	/// </summary>
	public void OnClickStoryReleaseButton()
	{
		//以下モーダルウィンドウのパラメータ作成
		var mdo = new ModalDisplayOption(PREFAB_PATH.MODAL.DEBUG_STORY_RELEASE, false);
		AppMgrs.scene.ShowModal(mdo);
	}

	/// <summary>
	/// データベースを削除する
	/// </summary>
	public void OnDeleteDB()
	{
		// The flags and stores are reset at once. Only the cache clear, with its true argument,
		// waits for the DONE button.
		Cache.kvsLocal.singuped = 0;
		Cache.isStartUpFlg = false;
		Cache.isDbDownloadEnd = false;
		Cache.kvsUser.Reset ();
		Cache.kvsLocal.Reset ();
		var mdo = new ModalDisplayOption (PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
		mdo.option ["message"] = "user.dbとlocal.dbを含むTemp以下のファイルを削除し、アプリを再起動します";
		mdo.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.DONE,
								  APP_DEFINE.SE_ID.DONE,
			(_modalDispOpt) => {
				StartCoroutine(AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(true));
		});
		AppMgrs.scene.ShowModal(mdo);
	}
}
