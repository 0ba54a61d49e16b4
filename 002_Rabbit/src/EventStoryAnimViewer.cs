/*
 * Plays an event story scene row by row from master data, advanced by screen taps. InitAnim loads
 * the rows and makes the first tap itself. Each later OnTapScreen either steps through the
 * typewriter text list or starts the NextSequence coroutine. That coroutine hides the previous
 * actor's message, shows the row's actor and message, may play a movie, and advances index. When
 * index reaches the row count, a tap sets the animator's finish trigger, and AnimEndAll runs the
 * end callback and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//==============================================================================
/// <summary>
/// イベントストーリーのアニメビューワークラス.
/// </summary>
//==============================================================================

public class EventStoryAnimViewer : ContentsBehaviour
{
	/// <summary>メインアニメータ.</summary>
	public Animator mainAnimator;
	/// <summary>ボックスコライダー.</summary>
	public BoxCollider boxCollider;
	/// <summary>フラッシュの効果音用 AudioClip.</summary>
	public AudioClip[] seFlash;

	/// <summary>SEのヴォリューム(0～1.0)を任意に落としたい場合は、0～1.0の値を設定します。</summary>
	public float seVolumeRate = 0.5f;

	/// <summary>アニメータのパタメータ・シーケンス変更の Key名.</summary>
	public string strKeyIntegerSequence = "nextSequence";
	/// <summary>アニメータのパタメータ・トリガー：演出中Key名.</summary>
	public string strKeyTriggerPlaying = "Playing";
	/// <summary>アニメータのパタメータ・トリガー：終了Key名.</summary>
	public string strKeyTriggerOnFinish = "OnFinish";

	/// <summary>イベントストーリーのアクターのテーブル.</summary>
	public EventStoryActorTable[] eventStoryActorTable;


	/// <summary>現在のシーケンス番号.</summary>
	public int index;
	/// <summary>最大シーケンス番号.</summary>
	public int maxIndex;
	
	/// <summary>テキスト表示のタイプライター効果使用かどうか.</summary>
	public bool isTypeWriter;
	
	/// <summary>タイプライター効果.</summary>
	public TypewriterEffect typewriterEffect;
	/// <summary>テキスト表示の演出の時に使用する、Levelsファイルで指定したテキスト.</summary>
	[Multiline]
	public List<string> blinkTextContent;
	/// <summary>テキスト表示の演出の時に使用する、ラベル.</summary>
	public UILabel lblText;


	/// <summary>終了時に呼ばれるコールバック.</summary>
	private System.Action endCallback;
	


	/// <summary>シーケンス更新中かどうか.</summary>
	public bool isSequenceUpdate;


	/// <summary>イベントストーリーのシーケンス情報.</summary>
	private IDictionary<int, MstEventStorySceneData> eventStorySceneData;
	/// <summary>現在のアクターIdに対するオブジェクト.</summary>
	private EventStoryActorDataView activeStoryActor;
	
	
	/// <summary>アニメの初期化、シーケンスのカウント(index)と最大(maxIndex)を設定.</summary>
	public void InitAnim(int eventId, int sceneId, System.Action endCallback = null)
	{
		this.endCallback = endCallback;
		
		this.eventStorySceneData = Cache.mst.GetEventStoryScene(eventId, sceneId);
		// maxIndex is the row count, and NextSequence reads rows with index as the dictionary key,
		// starting from 0.
		maxIndex = this.eventStorySceneData.Count;
		
		// Outside typewriter mode, this shows row 0 at once without waiting for a tap.
		OnTapScreen();
	}

	/// <summary>画面のタップ時のアクション.</summary>
	public void OnTapScreen()
	{
		//テキスト表示の演出の時だけ、テキスト表示に対する操作になる.
		if(isTypeWriter) {
			// In typewriter mode, index counts blink text entries instead of scene rows.
			UpdateBlinkText();
		} else {
		
			// シーケンス最後に来ていたら、終了させる.
			if(this.maxIndex <= this.index) {
				// The tap after the last row (index has reached the row count) finishes the scene.
				if(this.activeStoryActor != null) {
					this.activeStoryActor.HideMessage();
				}
				OnFinish();
				return;
			}
	
			// シーケンス更新中は、NextSequenceをコールしない.
			if(this.isSequenceUpdate == true) {
				// Taps while the coroutine runs are ignored, so index cannot advance twice for one
				// row.
				return;
			}
				
			StartCoroutine(NextSequence());
		}
		
	}
	
	/// <summary>次のシーケンスに向かう.</summary>
	private IEnumerator NextSequence()
	{
		isSequenceUpdate = true;
		
		//=== 最初の表示時以外で、別のアクター.
		if(this.activeStoryActor != null) {
			
			this.activeStoryActor.HideMessage();
			// Waits frame by frame until the actor has finished hiding its message before the next
			// row is shown.
			while(this.activeStoryActor.isHideMessage == true) {
				yield return null;
			}

			this.activeStoryActor = null;
		}
		
		//=== アクター設定.

		// 現在のシーケンスにおいて変更するアクター情報を取得.
		MstEventStorySceneData mEventScene = this.eventStorySceneData[index];
		
		if(mEventScene.actorId != 0) {
			
			// The loop does not stop at a match, so the last entry with a matching key is kept.
			for(int i=0; i<this.eventStoryActorTable.Length; i++) {
				EventStoryActorTable keyAndValue = this.eventStoryActorTable[i];
				if(keyAndValue.Key == mEventScene.actorId) {
					this.activeStoryActor = keyAndValue.Value;
				}
			}
			
			//アクター（立ち絵）を表示しているかどうかで更新するか決定する.
			if(this.activeStoryActor.isFirstView != true) {
				this.activeStoryActor.ViewActor(mEventScene);
			}
			
			this.activeStoryActor.ViewMessage(mEventScene);
		}
		//------ ※ ここまで ------//
		
		
		//=== 動画再生.
		if( string.IsNullOrEmpty(mEventScene.moviePath) == false) {
			var filePathName = mEventScene.moviePath;
			// index is advanced before the movie starts. isSequenceUpdate stays true until the
			// movie callback clears it and calls OnTapScreen, so the row after a movie plays
			// without a tap.
			this.index ++;
			CreateMovieView(filePathName, () =>
				{
					isSequenceUpdate = false;
					OnTapScreen();
				}
			);
		}
		//------ ※ ここまで ------//
		else {
			// シーケンスを進める.
			this.index ++;
		
			// 少し間を空けてフラグOFF.
			yield return null;
			
			// The flag is cleared one frame after index moves, so a tap in the same frame does not
			// start another row.
			this.isSequenceUpdate = false;
		}
	}
	
	/// <summary>テキストブリンク処理インデックスを次のものに更新.</summary>
	private void UpdateBlinkText()
	{
		// With an empty list, taps do nothing and the scene never reaches OnFinish through this
		// path.
		if(this.blinkTextContent.Count <= 0) {
			return;
		}
		
		// A tap while text is still typing completes it; the next tap shows the following entry.
		if(this.typewriterEffect.isActive) {
			this.typewriterEffect.Finish();
		}
		else {
			// シーケンス最後に来ていたら、終了させる.
			if(this.blinkTextContent.Count <= this.index) {
				OnFinish();
				return;
			}
			this.typewriterEffect.myText = this.blinkTextContent[this.index];
			
			UtilComponent.SetLabel(lblText, blinkTextContent[index]);
			
			++ this.index;
		}
	}
	
	/// <summary>効果音再生.</summary>
	public void AnimPlayFlash(int no)
	{
		if(this.seFlash.Length > no) {
			// The volume is the rate times the user's SE setting, for example 0.5 × 0.8 = 0.4.
			AppMgrs.audio.GetSource<AppAudioSource>(AUDIO_TYPE.MUSIC).Source.PlayOneShot(this.seFlash[no], this.seVolumeRate * Cache.kvsOption.seVolume);
		}
	}
	
	/// <summary>コライダー処理のON.</summary>
	public void ColliderOn()
	{
		this.boxCollider.enabled = true;
	}
	
	
	/// <summary>終了Trigger処理.</summary>
	public void OnFinish()
	{
		mainAnimator.SetTrigger(strKeyTriggerOnFinish);
	}

	/// <summary>終了時の処理.</summary>
	public void AnimEndAll()
	{
		if(this.endCallback != null) {
			endCallback();
		}
		
		// このオブジェクトを非アクティブにする.
		UtilComponent.SetActive(this.gameObject, false);
	}
	
	/// <summary>スキップ時の処理.</summary>
	public void OnSkip()
	{
		// Skip is ignored while a row, or a movie, is in progress.
		if(this.isSequenceUpdate) {
			return;
		}
		// Setting index to maxIndex makes the tap finish the scene.
		index = maxIndex;
		// Outside typewriter mode, this tap hides the active message and sets the finish trigger.
		// The OnFinish call after it also sets the trigger when typewriter mode takes the tap.
		OnTapScreen();
		OnFinish();
	}
	
	
	//=== ムービー終了の時のコールバック用メソッド ===

	/// <summary>ビデオビューを作成.</summary>
	private void CreateMovieView(string fileName, System.Action callback)
	{
		// BGM is muted and voice stopped for the movie; the saved BGM volume is restored in the
		// end callback.
		AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = 0;
		AppMgrs.audio.StopVoice();
		
		AdvMovieViewer movieViewer = PrefabBehaviour.Load<AdvMovieViewer>(PREFAB_PATH.PARTS.ADV.MOVIE_VIEWER, this.transform);
		//　ビデオ再生の引数に終了時のコールバックメソッドを取る.
		movieViewer.Init(fileName, () =>
		                 	{
			// The viewer is destroyed before the callback, so the next row runs without it.
			UtilComponent.DestroyObj(movieViewer);
			AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = Cache.kvsOption.bgmVolume;
			callback();
		});
		movieViewer.ViewWillApper();
	}

}
