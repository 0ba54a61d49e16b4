/*
 * Base layer for an event map chip. It keeps the chip's state objects visible one at a time
 * through ChangeObject, and runs a "consume" effect. StartEffect stores a mid action and an end
 * action, then either fires the animator trigger or, with no animator, spawns the homing bullets
 * at once. AnimEventFinishAnimator is the public entry that spawns the bullets. Each bullet except
 * the last runs the mid action when its move ends, and the last one routes through EndEffect,
 * which runs the end action at most once per StartEffect. isProcess combines the base state,
 * global loading, running effects and open modals. OnPlayStory loads and plays a story scene from
 * an asset bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rabbit.Utils;
using Rabbit.Helper.Hall;

public class MissionEventAreaChipLayer : EventMapChipLayerBase {
	public UILabel				lblChipName;		// チップの名称
	public ButtonComponent		buttonComponent;
	public ButtonComponent		storyButtonComponent;
	[Header("Anim")]
	public EventClearAnimController		openAnimCtrl;		// 解放用のアニメーション割り当て
	public EventAnimDialogController	openModalCtrl;		// 解放用のアニメーション割り当て
	public EventClearAnimController		clearAnimCtrl;		// クリア演出用のアニメーション割り当て
	public List<EventClearAnimController> involveClearAnimCtrl;		// クリア演出用のアニメーション割り当て
	public PlayableBase Transition;
	public EffectMaterial effectMaterial;
	public EffectParticle effectParticle;
	public Animator animator;
	/// <summary>
	/// Passed to every bullet except the last when it starts moving.
	/// </summary>
	private System.Action midAction;								// 演算を実行する際に実行されるアクション
	private System.Action endAction;								// 演算を実行する際に実行されるアクション
	public List<HomingBullet> prefabHomingBulletList;
	/// <summary>
	/// Keeps endAction from running more than once per effect; StartEffect resets it.
	/// </summary>
	private bool isCallEndEffect;

	public int index { get; protected set; }

	[Header("HomingBullet")]
	public string strTrrigerAnim = "StartAnim";
	/// <summary>
	/// waitInterval is the gap between spawns. waitLastInterval is an extra delay before the last
	/// bullet starts moving. maxCount caps the number of bullets spawned.
	/// </summary>
	public float waitInterval = 0.05f;
	public float waitLastInterval = 0.5f;
	public int maxCount = 20;
	private int bulletCount = 10;


	[Header("ChipView")]
	public ActiveCheckComponent activeEventOpen;
	public GameObject objClear;				//完了
	public GameObject objComplete;			//クリア(その後に完了へ)
	public GameObject objNotOpen;			//未開放
	public GameObject objActive;			//挑戦中
	public GameObject objUnActive;			//挑戦可能(4星以上でで、実績達成

	public ActiveCheckComponent activeSelect;				//選択中のマップ
	public ActiveCheckComponent activeConsume;				//選択中のマップ

	public UISprite spNoClearTarget;
	public UISprite spClearTarget;
	public List<UISprite> spTargetList;

	public ObjectActiveControllComponent objActiveComponent;

	protected GameObject dispObj;			//現在表示している状態


	[Header("Achievement")]
	protected bool isShowAchivment;				// 実績の情報を表示しているか
	public GameObject objAchivmentButton;		// 実績表示用のボタン情報
	public GameObject objAchivmentDetail;		// 実績の情報
	public string formatAchivment;
	public UILabel lblAchivment;

	[Header("progressBar")]
	public UISlider hpSlider;					// HP用のスライダー
	public UILabel lblHP;						// HP文言
	public bool isFrame;
	public string strFormatHP = "{0}/{1}";
	public string strFormatMissHp = "-/{0}";
	public string strFormatClearHP = "[ff216aff]{0}[-]/{1}";
	public GameObject objTotal;
	public GameObject objOne;
	protected float changeValue;
	protected const int SLIDER_MAX_VALUE = 1;

	public UserEventMissionMapData			uMapData;		// ユーザー情報
	public UserEventMissionContentData		uContentData;		// ユーザー情報

	/// <summary>
	/// 処理中
	/// </summary>
	override public bool isProcess {
		// Reports busy while the base layer, the access manager, the asset-bundle manager, an
		// effect or a modal is active. Callers can use it to hold back input during these.
		get {
			if( base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.IsProcessing ) {
				return true;
			}
			// 演出中
			if( isEffectExce ) {
				return true;
			}
			if( isModalOpen ) return true;
			return false;
		}
	}

	/// <summary>
	/// 表示ステータスの切り替え
	/// </summary>
	/// <param name="obj">Object.</param>
	protected void ChangeObject( GameObject obj ) {
		// Does nothing when the object is already displayed. Otherwise it shows the new object
		// before hiding the previous one.
		if( this.dispObj == obj ) return;
		UtilComponent.SetActive(obj  , true);
		UtilComponent.SetActive(this.dispObj, false);
		this.dispObj = obj;
	}

	/// <summary>
	/// 課題消化／消費実行演出
	/// </summary>
	public void StartEffect(System.Action midAction, System.Action endAction) {
		// Resets the end guard so each effect ends exactly once. With neither an animator nor a
		// bullet list, endAction runs immediately. With an animator, only the trigger fires here
		// and bullets wait for AnimEventFinishAnimator.
		this.midAction = midAction;
		this.endAction = endAction;
		this.isCallEndEffect = false;
		if (this.animator == null && this.prefabHomingBulletList == null) {
			EndEffect();
			return;
		}

		if( null != this.animator ) {
			this.animator.SetTrigger(this.strTrrigerAnim);
		}
		else {
			if (this.prefabHomingBulletList != null) {
				AnimEventFinishAnimator();
			}
		}
	}

	public void AnimEventFinishAnimator() {
		//generate weapon
		if( this.bulletCount > 0 && this.prefabHomingBulletList.Count != 0 ) {
			StartCoroutine( IEMakePrefabHomingBullet() );
		}
		else {
			EndEffect();
		}
	}

	/// <summary>
	/// makeCount is bulletCount capped at maxCount and raised to 1 if zero. With the defaults of 10
	/// and 20, ten bullets spawn 0.05s apart. Bullets 1–9 call midAction, and the tenth waits a
	/// further 0.5s before moving and then calls EndEffect.
	/// </summary>
	IEnumerator IEMakePrefabHomingBullet() {
		var makeCount = this.bulletCount;
		if( makeCount > this.maxCount ) {
			makeCount = this.maxCount;
		}
		else if( makeCount == 0 ) {
			makeCount = 1;
		}

		for( int i = 0; i < makeCount; ++i ) {
			var bullet = this.MakeBulet();

			if (i >= makeCount - 1) {
				yield return new WaitForSeconds(this.waitLastInterval);
				bullet.InitMoving( null, this.EndEffect );
			}
			else {
				bullet.InitMoving( null, this.midAction );
			}
			yield return new WaitForSeconds(this.waitInterval);
		}
		yield return null;
	}

	/// <summary>
	///武器を生成 
	/// </summary>
	HomingBullet MakeBulet()	{
		// Clones the first list entry and copies its parent, position and scale, then activates
		// the clone, so the template itself can stay inactive.
		var bullet = GameObject.Instantiate(this.prefabHomingBulletList[0]) as HomingBullet;

		bullet.transform.parent = this.prefabHomingBulletList[0].transform.parent;
		bullet.transform.position = this.prefabHomingBulletList[0].transform.position;
		bullet.transform.localScale = this.prefabHomingBulletList[0].transform.localScale;
		bullet.gameObject.SetActive( true );
		return bullet;
	}

	/// <summary>
	/// 演出終了
	/// </summary>
	private void EndEffect() {
		// Runs endAction only if one is set and it has not already run for this effect.
		if (false == this.isCallEndEffect && null != endAction) {
			this.endAction();
			this.isCallEndEffect = true;
		}
	}

	public void OnPlayStory( int eventSceneId )
	{
		// Unknown scene ids return before anything is counted or changed.
		if( !Cache.mst.eventStoryScene[ eventId ].ContainsKey( eventSceneId ) )
		{
			return;
		}
		ProcessIncrement();
		AppMgrs.scene.SetFullScreen( true );

		// Both names are format templates filled with the event id and the scene id respectively.
		string bundleName = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId );
		string prefabName = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP, eventSceneId );
		InstantiateAssetBundle( bundleName, prefabName, tr, instance => {
			var view = instance.GetComponent<EventStoryAnimViewer>();
			// Full-screen mode is switched off and the viewer destroyed only when the story
			// animation reports it has finished.
			view.InitAnim( eventId, eventSceneId, ()=>{

				AppMgrs.scene.SetFullScreen( false );
				Destroy( view.gameObject );
			});

		}, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
		// The decrement runs as soon as InstantiateAssetBundle returns, not inside its completion
		// callback.
		ProcessDecrement();
	}
}
