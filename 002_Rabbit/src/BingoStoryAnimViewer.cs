/*
 * Plays a bingo story one scene at a time as the player taps. InitAnim loads the scene rows for an
 * event and scene, sets maxIndex to their count and stores the end callback. Each tap then does
 * one of three things. In typewriter mode it advances the blink text. Otherwise it starts
 * NextSequence, which hides the current actor's message and shows the next actor and message. Once
 * every scene has been shown it fires the animator's finish trigger instead. Both paths share the
 * index counter, and AnimEndAll runs the stored callback and deactivates the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class BingoEventBoardDataViewTable : Serialize.KeyAndValue<int, EventBingoBoardDataView> {
	public BingoEventBoardDataViewTable(int key, EventBingoBoardDataView value)
		: base(key, value) {
	}
}
/// <summary>
/// Calls AnimEventHideEnd when the animator leaves the state this behaviour is attached to, so the
/// Animator's GameObject must also carry an EventBingoStoryActorDataView.
/// </summary>
public class BingoStoryActorHideStateBehaviour : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		var eventBingoStoryActorView = animator.GetComponent<EventBingoStoryActorDataView>();
		eventBingoStoryActorView.AnimEventHideEnd();
	}
}
[Serializable]
public class BingoStoryActorTable : Serialize.KeyAndValue<int, EventBingoStoryActorDataView> {
	public BingoStoryActorTable(int key, EventBingoStoryActorDataView value)
		: base(key, value) {
	}
}


public class BingoStoryAnimViewer : ContentsBehaviour {
	public Animator mainAnimator;
	public BoxCollider boxCollider;

	public AudioClip[] seFlash;

	public BingoStoryActorTable[] bingoStoryActorTable;

	public int index;
	public int maxIndex;

	public bool isTypeWriter;
	public TypewriterEffect typewriterEffect;
	[Multiline]
	public List<string> blinkTextContent;
	public UILabel lblText;



	System.Action endCallback;

	public bool isSequenceUpdate;
	public string strKeyIntegerSequence              = "nextSequence";
	public string strKeyTriggerPlaying               = "Playing";
	public string strKeyTriggerOnFinish              = "OnFinish";

	// Sequenceデータ
	IDictionary<int, MstEventBingoStorySceneData> bingoStorySceneData;
	EventBingoStoryActorDataView activeStoryActor;

	// オーディオの音量
	public float seVolumeRate = 0.5f;


	public void InitAnim(int eventId, int sceneId, System.Action endCallback){

		this.endCallback = endCallback;

		bingoStorySceneData = Cache.mst.GetBingoStoryScene(eventId, sceneId);
		maxIndex = bingoStorySceneData.Count;
	}

	public void OnTapScreen(){
		// Typewriter mode takes every tap and never reaches the scene sequence below.
		if (isTypeWriter) {
			UpdateBlinkText();
			return;
		}

		// The finish runs once index reaches maxIndex, after the last scene has been shown.
		if(maxIndex <= index){
			if (activeStoryActor != null) {
				activeStoryActor.HideMessage();
			}
			OnFinish();
			return;
		}
		// Ignores taps while a NextSequence coroutine is still running, so one burst of taps
		// cannot start two steps at once.
		if(isSequenceUpdate){
			return;
		}
		StartCoroutine(NextSequence());
	}

	IEnumerator NextSequence(){

		isSequenceUpdate = true;

		if (activeStoryActor != null) {
			activeStoryActor.HideMessage();
			// Polls once per frame until the actor reports its message hidden, so the next actor
			// only appears after the hide finishes.
			while (activeStoryActor.isHideMessage) {
				yield return null;
			}
			activeStoryActor = null;
		}

		// index is used as the dictionary key, not as a position, so the scene rows are looked up
		// by the key matching the current index.
		var mBingoScene = bingoStorySceneData[index];

		// Scans every table entry, so if several entries share the scene's actor id the last match
		// becomes the active actor.
		for (int i = 0; i < bingoStoryActorTable.Length; i++) {
			var storyActor = bingoStoryActorTable[i];
			if (storyActor.Key == mBingoScene.actorId) {
				activeStoryActor = storyActor.Value;
			}
		}
		// ViewActor runs only when the actor's isFirstView flag is false, while ViewMessage runs
		// for every scene.
		if (!activeStoryActor.isFirstView) {
			activeStoryActor.ViewActor(mBingoScene);
		}
		activeStoryActor.ViewMessage(mBingoScene);

		index++;
		yield return null;
		isSequenceUpdate = false;
	}

	void UpdateBlinkText() {
		if (blinkTextContent.Count <= 0) {
			return;
		}
		// A tap while text is still typing completes the text instead of moving to the next line.
		if (typewriterEffect.isActive) {
			typewriterEffect.Finish();
			return;
		}
		// index counts the lines already shown, so with three lines the fourth tap finishes.
		if (blinkTextContent.Count <= index) {
			OnFinish();
			return;
		}
		typewriterEffect.myText = blinkTextContent[index];
		UtilComponent.SetLabel(lblText, blinkTextContent[index]);
		index++;
	}

	// アニメーション再生
	public void AnimPlayFlash(int no) {
		if (seFlash.Length > no) {
			// Volume is the rate times the option setting; for example, 0.5 times 0.8 plays at
			// 0.4.
			AppMgrs.audio.sourceMusic.Source.PlayOneShot(seFlash[no], (seVolumeRate * Cache.kvsOption.seVolume));
		}
	}

	// コライダーをONにする
	public void ColliderOn() {
		boxCollider.enabled = true;
	}

	public void OnFinish() {
		mainAnimator.SetTrigger(strKeyTriggerOnFinish);
	}

	public void AnimEndAll() {
		if(endCallback != null) {
			endCallback();
		}
		UtilComponent.SetActive(this.gameObject, false);
	}
}
