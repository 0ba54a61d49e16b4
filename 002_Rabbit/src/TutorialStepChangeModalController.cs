/*
 * Debug modal that lists every tutorial master step as a button and sets the user's tutorial step
 * through a test API. The list is built before the modal appears. A press finds the step to send
 * from the master data, and a successful call reboots the app.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialStepChangeModalController : ModalController
{
	/// <summary>
	/// アイテムのプレハブ
	/// </summary>
	public GameObject itemPrefab;

	/// <summary>
	/// ボタンを整列させるためのGrid
	/// </summary>
	public UIGrid grid;

	/// <summary>
	/// 表示するときに呼ばれるのタイミングを改変する
	/// </summary>
	protected override void ViewActionWillApper()
	{
		MakeItem();

		base.ViewActionWillApper();
	}

	/// <summary>
	/// チュートリアルのリストを作る
	/// </summary>
	private void MakeItem()
	{
		foreach(var item in Cache.mst.tutorial)
		{
			var tutorial = item.Value;

			// gridの子供のオブジェクトを作る
			var child = GameObject.Instantiate(itemPrefab) as GameObject;
			// Setting the parent keeps the world transform, so the prefab's local scale is saved
			// and restored afterwards.
			var orign = child.transform.localScale;
			child.transform.parent = grid.transform;
			child.transform.localScale = orign;

			// 中身の文字を設定
			child.transform.FindChild("step_id").GetComponent<UILabel>().text = tutorial.tutorialStep.ToString();
			child.transform.FindChild("comment").GetComponent<UILabel>().text = tutorial.comment;

			// tutorial is declared inside the loop, so each button keeps its own step.
			child.GetComponent<ButtonComponent>().BtnInit(() => OnSelectStep(tutorial.tutorialStep), ButtonComponent.Trigger.OnClick);

			child.SetActive(true);
		}

		grid.Reposition();
	}

	/// <summary>
	/// 選択したときの処理
	/// </summary>
	/// <param name="stepId">Step identifier.</param>
	private void OnSelectStep(int stepId)
	{
		// 遷移先のStep_idを割り出す
		int nextStepId = 0;
		// The step sent is the one whose nextStep equals the chosen step; with no match, 0 is
		// sent.
		foreach(var item in Cache.mst.tutorial)
		{
			if(stepId == item.Value.nextStep)
			{
				nextStepId = item.Value.tutorialStep;
				break;
			}
		}

		IDictionary<object, object> dataDic = new Dictionary<object, object>{
			{"step_id", nextStepId}
		};

		var api = new ApiAccess("test/tutorial/index", dataDic, OnSuccessApi);
		AppMgrs.access.AccessSet(api, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// APIに成功したときの処理
	/// </summary>
	/// <param name="access">Access.</param>
	/// <param name="appdata">Appdata.</param>
	private void OnSuccessApi(ServerAccess access, AppData appdata)
	{
		// Once the server accepts the step, the app reboots.
		AppMgrs.app.Reboot();
	}
}
