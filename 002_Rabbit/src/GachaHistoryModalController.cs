/*
 * Shows the user's gacha history as a scrolling table: on prep, one row view is loaded per cached
 * history entry. On appearance, a coroutine waits frames to reposition the tables and scroll view
 * before starting the modal animation. The animator is frozen during prep and the
 * ViewModalAnimation override is empty, so the animation starts only at the end of that coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



//---------------------------------------------------------------------------------------
/**
* @file GachaHistoryModalController.cs
* @brief ガチャ履歴表示のモーダルコントローラ
* @date 2017/8/22
* @detail ガチャ履歴表示のモーダルコントローラ
*
*/
//---------------------------------------------------------------------------------------
public class GachaHistoryModalController : ModalController {

	//==================================================
	// Unity Editor用の設定項目
	//==================================================

	public UITable tbContent;
	public UITable tbRoot;
	public UIScrollView scrollView;

	//==================================================
	// ViewAction
	//==================================================

	protected override void ViewActionPrep()
	{
		animatorModal.speed = 0;
		Init();
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		StartCoroutine(IEWaitRepositionTabel());
	}

	//アニメーション再生。ログイン後はフレーム数の兼ね合いで再生できていない可能性を考慮
	public override  void ViewModalAnimation()
	{
		// 何もしない。再生するかしないかはViewActionWillApper()で制御
	}

	IEnumerator IEWaitRepositionTabel()
	{
		// Each yield waits one frame so the rows settle before the outer table and scroll view
		// reposition; the 0.1 s wait then delays unfreezing the animator.
		yield return null;
		tbContent.Reposition();
		yield return null;
		tbRoot.Reposition();
		yield return null;
		scrollView.ResetPosition();

		//1フレーム後でメーターの描画がリセットされる場合があるため、
		//アニメーション開始待ちをしておく
		yield return new WaitForSeconds(0.1f);

		animatorModal.speed = 1;
		base.ViewModalAnimation();
	}

	//==================================================
	// func private 
	//==================================================
	/// <summary>
	/// 初期化処理その１。コントローラの共通初期化処理を行った後で呼び出す
	/// </summary>
	private void Init()
	{
		UnityEngine.Transform cgTransform = tbContent.transform;

		for (int i = 0; i < Cache.user.GachaHistoryData.Count; i++)
		{
			GachaHistoryDataView divGachaHistoryDataView = PrefabBehaviour.Load<GachaHistoryDataView>(PREFAB_PATH.PARTS.GACHA.GACHA_HISTORY_DATA_VIEW, cgTransform);
			// Each view gets its row index and reads its own entry; with zero entries the table
			// stays empty.
			divGachaHistoryDataView.Init(i);
			divGachaHistoryDataView.ViewWillApper();
		}
	}


}
