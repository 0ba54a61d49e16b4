/*
 * Shows the rewards of an area-mission event one area at a time, with a looping strip of area-name
 * tabs that the player moves through with arrows or by swiping. ViewActionPrep reads the display
 * option and fills two lookups from the master cache: the clear reward of each area, and the
 * reward of each mission content in that area. It then points the loop at the tab of the area the
 * player is in and builds the tabs. Each area change hides the list, rebuilds it, and starts a
 * coroutine that lays it out, shows it again and clears isSwitching. Update watches the centre
 * tab, but only after the first build has finished and while no rebuild is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AreaMissionEventRewardCheckModalController : ModalController 
{

	/// <summary>プレハブ 報酬Cell</summary>
	public UITable tblList;

	/// <summary>
	/// Parent of the per-mission reward groups; its children are destroyed and recreated on every
	/// area switch.
	/// </summary>
	public UITable tbMapList;
	public UIScrollView scrollView;
	public Transform trTabParent;
	public LoopContents loopContents;
	public Transform trTabPositonX;
	public UILabel lblBase;
	public AreaMissionRewardGroupDataView areaRewardGroupDataView;

	/// <summary>
	/// Colliders that OnArrow turns off and WaitMoldingTime turns back on; SwitchCollider touches
	/// every element, so each slot must be assigned.
	/// </summary>
	public BoxCollider[] bcList = new BoxCollider[5];

	// ================================================ //
	private int eventId;
	private AreaMissionEventTopApiData apiData;
	/// <summary>
	/// When false, areas flagged isHideArea are left out of both lookups, and so get no tab.
	/// </summary>
	private bool isBoss;

	/// <summary>
	/// Starts at the area the player is in and then follows the centre tab; it must be a key of
	/// both lookups before a rebuild.
	/// </summary>
	protected int currentAreaId;
	/// <summary>
	/// Stays true until the first WaitMoldingTime finishes, which keeps Update from reacting before
	/// the tabs are laid out.
	/// </summary>
	protected bool isFirst = true;
	protected bool isSwitching;

	/// <summary>
	/// Area id to clear reward; its enumeration order is the tab order and also sets
	/// firstActiveIdx.
	/// </summary>
	IDictionary<int, List<ItemApiData>> areaReward = new Dictionary<int, List<ItemApiData>>();
	/// <summary>
	/// Area id to a map of mission content id to that mission's reward.
	/// </summary>
	IDictionary<int, IDictionary<int, List<ItemApiData>>> areaMapRewardDict = new Dictionary<int,IDictionary<int,List<ItemApiData>>>();


	protected override void ViewActionPrep ()
	{
		// The option must be this subclass for the reads below to work.
		var dispOpt = modalDispOpt as AreaMissionEventRewardCheckModalDisplayOption;
		eventId = dispOpt.eventId;
		currentAreaId = dispOpt.stayAreaId;
		isBoss = dispOpt.isBoss;
		apiData = dispOpt.apiData;

		// Must run first, because the index count and the tab build both read areaReward.
		CreateRewardList();

		// Counts the entries before currentAreaId. With keys 101, 102, 103 and stay area 102 the
		// result is 1; if the area is missing, the count equals the number of entries.
		int count = 0;
		{
			foreach(KeyValuePair<int, List<ItemApiData>> vp in areaReward )
			{
				if (vp.Key != currentAreaId)
				{
					count++;
					continue;
				}
				break;
			}

			loopContents.firstActiveIdx = count;
		}

		// Tabs are created in the same enumeration order, so firstActiveIdx points at the tab of
		// the stay area.
		CreateRewardTabData();

		ViewPreped();
	}


	protected override void ViewActionWillApper ()
	{
		base.ViewActionWillApper ();

		// The first rebuild; its coroutine is what sets isFirst to false.
		CreateRewardGroupDataView();
	}


	// update for swipe event
	public void Update()
	{
		if (isFirst || isSwitching)
		{
			return;
		}

		// 中央のTabからエリアを判定
		foreach (Transform child in loopContents.contentPoints[1].transform)
		{
			// contentPoints[1] is the middle slot, and tab names are area ids written by
			// CreateRewardTabData, so a name that is not numeric makes int.Parse throw. A
			// different id starts a rebuild, which sets isSwitching and stops further checks until
			// layout ends.
			if (currentAreaId != int.Parse(child.name))
			{
				currentAreaId = int.Parse(child.name);
				// 報酬リストを更新
				CreateRewardGroupDataView();
			}
		}
	}
		

	/// <summary>
	/// 報酬のリストデータ
	/// </summary>
	void CreateRewardList()
	{
		// The master area table for this event, keyed by area id.
		var mMissionAreaData = Cache.mst.eventMissionAreaData[eventId];
		foreach (KeyValuePair<int, MstEventMissionAreaData> vp in mMissionAreaData)
		{
			var area = vp.Key;
			if (mMissionAreaData[area].isHideArea && ! isBoss)
			{
				continue;
			}

			// Both ContainsKey guards stop a repeated call from throwing on Add.
			if (! areaReward.ContainsKey(area))
			{
				areaReward.Add(vp.Key, vp.Value.clearReward);
			}

			if (areaMapRewardDict.ContainsKey(area))
			{
				continue;
			}
			areaMapRewardDict.Add(area, new Dictionary<int, List<ItemApiData>>());

			// For each map of this area, scans every content of the event and keeps those on that
			// map, keyed by content id.
			var mMissionMapData = Cache.mst.eventMissionMapData[eventId];
			foreach (var vpMap in mMissionMapData)
			{
				if (vpMap.Value.areaId != area)
				{
					continue;
				}

				var mMissionContentData = Cache.mst.eventMissionContentData[eventId];
				foreach (var vpContent in mMissionContentData)
				{
					if (vpMap.Key == vpContent.Value.mapId)
					{
						areaMapRewardDict[area].Add(vpContent.Key, vpContent.Value.reward);
					}
				}
			}
		}
	}


	/// <summary>
	/// エリアのChip枠生成
	/// </summary>
	protected void CreateRewardGroupDataView()
	{
		isSwitching = true;
		// The list stays invisible while it is torn down and rebuilt, until WaitMoldingTime
		// restores alpha.
		scrollView.GetComponent<UIPanel>().alpha = 0;
		scrollView.verticalScrollBar.alpha = 0;

		// ミッション枠クリア
		UtilComponent.DestroyChildren(tbMapList.gameObject);

		// エリア報酬
		areaRewardGroupDataView.ViewWillApper(null);
		// The area reward shows as cleared when the API area id list contains the current area.
		areaRewardGroupDataView.CreateRewardData(areaReward[currentAreaId], apiData.areaIds.Contains(currentAreaId), null);

		foreach (var vp in areaMapRewardDict[currentAreaId])
		{
			// ミッション報酬
			AreaMissionRewardGroupDataView mDataView = PrefabBehaviour.Load<AreaMissionRewardGroupDataView>(
				PREFAB_PATH.PARTS.EVENT.EVENT_AREA_MISSION_REWARD_GROUP,
				tbMapList.transform,
				"rewardGroup");
			mDataView.ViewWillApper(null);

			// A mission with no user record counts as not cleared.
			bool missionStatus = (apiData.userEventMission.ContainsKey(vp.Key) && apiData.userEventMission[vp.Key].missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR);
			// ミッション情報あり
			mDataView.CreateRewardData(vp.Value, missionStatus, Cache.mst.eventMissionContentData[eventId][vp.Key]);
		}

		// 再描き用
		StartCoroutine(WaitMoldingTime());
	}


	/// <summary>
	/// 表示の整形待ち
	/// </summary>
	/// <returns></returns>
	protected IEnumerator WaitMoldingTime()
	{
		// Gives the new prefabs time to size themselves before the tables are laid out. The steps
		// below are one frame apart, so each one sees the result of the step before.
		yield return new WaitForSeconds(0.3f);

		tbMapList.Reposition();
		yield return null;

		tblList.Reposition();
		yield return null;

		// 常に更新
		scrollView.ResetPosition();
		yield return null;

		// ScrollバーとRangeUI等表示
		scrollView.GetComponent<UIPanel>().alpha = 1;
		scrollView.verticalScrollBar.alpha = 1;

		yield return null;

		// Cleared only once the list is visible again, so Update can react to the next swipe.
		isSwitching = false;

		yield return null;

		// Re-enables the arrow colliders that OnArrow turned off.
		SwitchCollider(true);

		yield return null;

		// first or 選択イベントID切替時
		if (isProcess)
		{
			// Releases the process state, because OnArrow ignores taps while isProcess is set.
			ProcessDecrement ();
		}

		if (isFirst)
		{
			// First pass only: it lets Update start and runs the base appear step.
			isFirst = false;
			base.ViewActionWillApper();
		}
	}


	/// <summary>
	/// Tabの生成
	/// </summary>
	void CreateRewardTabData()
	{
		List<LoopContentInfo> loopInfoList = new List<LoopContentInfo>();
		foreach (KeyValuePair<int, List<ItemApiData>> vp in areaReward)
		{
			// エリア名
			GameObject obj = UtilComponent.CopyGameObject(lblBase.gameObject, loopContents.transform ,true, vp.Key.ToString());
			UILabel lblArea = obj.GetComponent<UILabel>();
			UtilComponent.SetLabel(lblArea, Cache.mst.eventMissionAreaData[eventId][vp.Key].areaName);

			loopInfoList.Add (new LoopContentInfo(obj, null));
		}

		loopContents.Init(loopInfoList.ToArray(), null, null );
	}


	/// <summary>
	/// 矢印の動き
	/// </summary>
	/// <param name="transform"></param>
	public void OnArrow(Transform transform)
	{
		// Taps are ignored while a process is running or the loop is still animating.
		if (isProcess || loopContents.isPlaying)
		{
			return;
		}
		ProcessIncrement ();

		// 切り替え中はタップ不可
		SwitchCollider (false);

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE , null);


		// 右
		if (0 < transform.localPosition.x)
		{
			loopContents.Next();
		}
		else // 左
		{
			loopContents.Preb();
		}

		if (isProcess)
		{
			// 処理終了
			ProcessDecrement();
		}
	}


	/// <summary>
	///  当たり判定 ON OFF
	/// </summary>
	/// <param name="enabled"></param>
	protected void SwitchCollider(bool enabled)
	{
		// Turns every collider in bcList on or off, covering both arrow taps and swipe input
		// during a switch.
		foreach (var collider in bcList)
		{
			collider.enabled = enabled;
		}
	}
}
