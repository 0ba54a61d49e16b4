/*
 * Side-story entry in a story list. Init reads the server status to decide whether the entry is
 * released, which picks the live or story button and the animator's button type. Both buttons lead
 * to OnConditionInfo, which opens the unlock-check dialog. On decide, the dialog hands this entry
 * back through the story callback or the live callback, depending on whether it reports a first
 * open. The isProcess counter blocks a second dialog while one is open, and ShowCheckMark plays a
 * two-stroke tick once the object is active.
 */
using System.Collections;
using UnityEngine;
using System;
using UniRx;

/// <summary>
/// サイドストーリー
/// </summary>
public class StorySideDataView : StoryDataView {
	public Transform trLine;
	public UISprite spCheckMark1;
	public UISprite spCheckMark2;

	public GameObject objLiveButton;
	public GameObject objStoryButton;

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init( MstScenarioStoryData mStoryData,  AppData storyData ) {
        UtilComponent.SetActive( objSelectImage, false );
        UtilComponent.SetActive(objShadow, false);

        UtilComponent.SetActive( spBadge, false );
        UtilComponent.SetLabel( lblStoryReadButton, MST_MESSAGE.STORY.READ );

        this.mStoryData = mStoryData;

        // Any non-zero status counts as released: 0 shows only the live button, otherwise only the
        // story button is shown.
        int statusType = (int)storyData["status"];
        isRelease = ( statusType == 0 ?  false : true );

        // ボタン
        UtilComponent.SetActive( objLiveButton, !isRelease );
        UtilComponent.SetActive( objStoryButton, isRelease );

        SetBadges( statusType );

        SetStoryInfo();
	}

	/// <summary>
	/// 読むボタン表示
	/// </summary>
	public override void ViewReadButton( bool isActive ) {
		// new表示の切替
		isReadBtn = isActive;
		// The new marker is swapped with the read button only for entries flagged as new.
		if ( isNew ) {
			UtilComponent.SetActive( objNewStoryData, !isActive );
		}

		if ( !isRelease ) {
			animStoryData.SetInteger( "ButtonType", (int)Rabbit.Story.StoryPartButtonType.Live );
		} else {
            animStoryData.SetInteger( "ButtonType", (int)Rabbit.Story.StoryPartButtonType.Read );
		}
		animStoryData.SetBool( "isButton", isReadBtn );

        UtilComponent.SetActive( objSelectImage, isActive );
    }

	/// <summary>
	/// ✔表示
	/// </summary>
	public void ShowCheckMark() {
        // Waits for the first frame the object is active (at once if it already is), then 15 more
        // frames before filling; AddTo ties the subscription to this component's lifetime.
        gameObject.ObserveEveryValueChanged( e => e.activeSelf ).First( e => e ).DelayFrame(15).Subscribe(_ => StartCoroutine(ShowCheckMarkCoroutine())).AddTo(this);    
	}
	private IEnumerator ShowCheckMarkCoroutine() {
		// At 6 fill per second each stroke takes about 1/6 s, and the second stroke starts only
		// after the first is full.
		while( spCheckMark1.fillAmount < 1.0f ) {
			spCheckMark1.fillAmount += 6.0f * Time.deltaTime;
            yield return null;
		}

		while( spCheckMark2.fillAmount < 1.0f ) {
			spCheckMark2.fillAmount += 6.0f * Time.deltaTime;
            yield return null;
		}
	}

	/// <summary>
	/// ストーリー
	/// </summary>
	public void OnStoryButton( BaseDataView baseDataView ) {
        OnLiveButton();
	}
	/// <summary>
	/// ライブ
	/// </summary>
	public void OnLiveButton() {
        OnConditionInfo();
	}

	// 開けるかどうかの判定(親からコールされる)
	public override void OnConditionInfo () {
		if ( isProcess ) {
		    return ;
		}

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        ProcessIncrement();

        // アンロックチェックを開く
        var path = mStoryData.partData.partNo;
        var chapterNo = mStoryData.chapterData.chapterNo;
        var sideNo = mStoryData.storyNo;
        var sideName = mStoryData.storyName;
        var title = string.Format(MST_MESSAGE.STORY.SIDE_STORY_TITLE, path, chapterNo, sideNo, sideName); 

        DialogManager.Show<StorySideUnlockCheckDialogController>()
            .SetTitle( title, 0 )
            // タイトルとフレームの設定
			.SetData( mStoryData.selfUnlockId, null, null, isRelease )
			.SetDecideAction( (args) => {
    			if ( isProcess ) {
	                ProcessDecrement() ;
				}
				bool isFirstOpen = (bool)args[0];
				if ( isFirstOpen ) {
	                storyCallback( this ) ;
			} else {
	                liveCallback( this ) ;
			}
    			})
			.SetCancelAction(  (_) => {
    			if ( isProcess ) {
	                ProcessDecrement() ;
				}
	    	});
	}
}
