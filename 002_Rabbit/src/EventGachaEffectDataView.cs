/*
 * Plays the gacha result effect. InitGachaEffect stores the drawn items, switches BGM, hides the
 * header and footer, and shows only the objects for the highest rarity drawn. The button handlers
 * and the animation event then drive the Animator through its start, skip and item-appear
 * parameters. OnPushNextButton opens the result dialog, and that dialog's decide action calls
 * EndAll, which restores the header, footer and previous BGM and hands control back through
 * endAction. The previous BGM cue is recorded during init and compared in EndAll, so init must run
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class EventGachaEffectDataView : BaseDataView
{
	// -------------------------------------------------- define
	
	[SerializeField]
	private string				strStateAwake = "Base";
	[SerializeField]
	private string				strStartTrigger = "Start";
	[SerializeField]
	private string				strSkipBoolean = "isSkip";
	[SerializeField]
	private string				strRankInteger = "GachaRank";
	[SerializeField]
	private string				strItemAcitveBoolearn = "isItemApear";
	
	[SerializeField]
	private Animator			myAnimator;
	
	[SerializeField]
	private APP_DEFINE.BGM_ID	playBgmID;
	[SerializeField]
	private bool				isPlayBGM = true;
	
	/// <summary>
	/// Each entry pairs a rarity key with objects that are shown only when that key equals the
	/// highest rarity drawn.
	/// </summary>
	public KeyValueGameObjectsTable[] rareItemObjects;
	
	// -------------------------------------------------- variable
	
	private int					eventID;
	
	private int					maxRare;
	
	private bool				isStarted = false;
	
	private Action				endAction;
	
	private List<MstEventBingoGachaItemData>	gachaItemList;
	
	private string				prevPlayedBgmName = string.Empty;
	
	// -------------------------------------------------- method
	
	public void InitGachaEffect(MstEventBingoGachaData gachaData, List<MstEventBingoGachaItemData> gachaItemList, Action endAction)
	{
		this.endAction = endAction;
		this.gachaItemList = gachaItemList;
		
		this.eventID = gachaData.eventId;
		
		this.isStarted = false;
		
		this.gameObject.SetActive(true);
		
		// Recorded before the BGM is switched so that EndAll can return to the cue that was
		// playing.
		this.prevPlayedBgmName = AppMgrs.audio.GetSource<AppCriAtomSource>( AUDIO_TYPE.BGM ).CurrentCueName;
		if(isPlayBGM)
		{
			AppMgrs.audio.PlayBgm(this.playBgmID);
		}
		
		AppMgrs.scene.HideHeaderFooter(true, true);
		
		// Keeps the highest rareRank among the drawn items. For example, ranks 2, 4 and 3 give 4.
		// An empty list leaves it at 0.
		this.maxRare = 0;
		foreach(MstEventBingoGachaItemData gachaItem in gachaItemList)
		{
			AppDebug.Log("-----gachaItemRank:" +  gachaItem.rareRank);
			if(this.maxRare < gachaItem.rareRank)
			{
				this.maxRare = gachaItem.rareRank;
			}
		}
		
		foreach(KeyValueGameObjectsTable table in rareItemObjects)
		{
			bool isApear = (table.Key == this.maxRare);
			foreach(GameObject obj in table.Value)
			{
				UtilComponent.SetActive(obj, isApear);
			}
		}
		
		if(this.myAnimator != null)
		{
			// Clears any skip flag left from a previous run before the awake state plays again.
			this.myAnimator.SetBool(this.strSkipBoolean, false);
			this.myAnimator.Play(this.strStateAwake);
		}
	}
	
	public void OnPushStart()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		
		if(this.myAnimator != null)
		{
			// The first press starts the animation and passes the rarity to it. Every later press
			// only sets the skip flag.
			if(this.isStarted == false)
			{
				this.myAnimator.SetTrigger(this.strStartTrigger);
				this.myAnimator.SetInteger(this.strRankInteger, this.maxRare);
				
				this.isStarted = true;
			}
			else
			{
				this.myAnimator.SetBool(this.strSkipBoolean, true);
			}
		}
	}
	
	public void OnAnimStartItemApear()
	{
		if(this.myAnimator != null)
		{
			this.myAnimator.SetBool(this.strItemAcitveBoolearn, true);
		}
	}
	
	public void OnPushNextButton()
	{
		// Blocks repeated presses while the dialog prefab loads. The counter is released in EndAll
		// once the dialog is decided.
		if (isProcess == true)	return;
		ProcessIncrement();

		if(this.myAnimator != null)
		{
			this.myAnimator.SetBool(this.strItemAcitveBoolearn, false);
		}
		
		string assetPath = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventID);
		string prefabName = UtilFile.GetPrefabName<EventBingoGachaResultDialogController>();
		AssetBundleManager.Instance.LoadPrefab(assetPath, prefabName, (GameObject prefab) => {
			EventBingoGachaResultDialogController dialog = DialogManager.Show<EventBingoGachaResultDialogController>(prefab);
			dialog.SetData(new object[] { gachaItemList, maxRare }).SetDecideAction((object[] objs) => {
				EndAll();
			});
		});
	}
	
	private void EndAll()
	{
		if (isProcess == true)
			ProcessDecrement();

		AppMgrs.scene.ApearHeaderFooter(true, true);
		
		// The earlier BGM is replayed only when the current cue differs, so the same track is not
		// restarted.
		if(AppMgrs.audio.GetSource<AppCriAtomSource>( AUDIO_TYPE.BGM ).CurrentCueName != this.prevPlayedBgmName)
		{
			AppMgrs.audio.PlayBgm(this.prevPlayedBgmName);
		}
		
		// This object is destroyed only when an endAction was supplied.
		if(this.endAction != null)
		{
			this.endAction();
			
			// Unity's overloaded null check is true once the object has been destroyed, so Destroy
			// is skipped if endAction already removed it.
			if(this.gameObject == null)	return;
			GameObject.Destroy(this.gameObject);
		}
	}
}
