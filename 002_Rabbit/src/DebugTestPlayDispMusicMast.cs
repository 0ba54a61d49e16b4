/*
 * Shows a list of stage groups and reports the one the user taps. The list is built once, on first
 * display, from either the debug tool master or the normal stage master, depending on
 * isLoadDebugMaster. Each showing stores a new callback and scales the panel up from nearly zero.
 */
using UnityEngine;

public class DebugTestPlayDispMusicMast : OtoBehavior 
{
	public DebugMusicDataView musicPrefab;

	public UITable rootObj;

	public bool isLoadDebugMaster = true;

	bool isMaked = false;

	public	MstStageGroupData selectedStage{ private set; get;}

	System.Action<MstStageGroupData> callbackStage;

	OtoScaleTo scaleTo;

	protected override void Awake()
	{
		base.Awake ();
		scaleTo = GetComponent<OtoScaleTo> ();
		if (scaleTo == null) {
			scaleTo = gameObject.AddComponent<OtoScaleTo>();
		}
	}

	public void DisplayMusicList(System.Action<MstStageGroupData> callback)
	{
		this.callbackStage = callback;
		// Later calls reuse the rows already built, so changing isLoadDebugMaster afterwards does
		// not change the list.
		if (isMaked == false) {
			MakeMusicInfo ();
			isMaked = true;
		}

		// Starting from a tiny scale lets OtoScaleTo animate the panel open to full size.
		transform.localScale = new Vector3 (0.001f, 0.001f);
		scaleTo.SetScaleTo (1f);
	}

	void MakeMusicInfo()
	{
		if(isLoadDebugMaster)
		{
			foreach (var stage in Cache.mst.toolStageGroup) {
				DebugMusicDataView obj = InstantiateObjects (musicPrefab.gameObject,rootObj.transform).GetComponent<DebugMusicDataView>();
				obj.Init (stage.Value, PushedButton);
			}
		}
		else
		{
			foreach (var stage in Cache.mst.stageGroup) {
				DebugMusicDataView obj = InstantiateObjects (musicPrefab.gameObject,rootObj.transform).GetComponent<DebugMusicDataView>();
				obj.Init (stage.Value, PushedButton);
			}
		}

		rootObj.Reposition();
	}

	void PushedButton(MstStageGroupData music)
	{
		selectedStage = music;

		this.callbackStage.Invoke (music);

	}



}
