/*
 * Shows one actor at a time from an ending actor list. Init stores the list and its count, then
 * fills the chara image and two labels for the entry at nowActorCount. ViewCast gives that entry's
 * team id and an alternating slot number to the animator, then advances nowActorCount. After that,
 * nowEndingActor is the next actor and oldEndingActor is the one just shown. isChengeTeam compares
 * those two, so a caller can decide whether to reuse this view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャストビュー
/// </summary>
public class CastDataView : BaseDataView
{
	public Animator castAnimator;
	
	//キャラクラアイコン
	public GameImageView charaImageView;
	
	//キャラクター名
	public UILabel lblCharaName;
	//キャスト名
	public UILabel lblCastName;
	
	//キャスト現在数
	public int nowActorCount;
	//キャスト最大数
	public int maxActorCount;

	//Enum対応させるために文字列配置
	public string animParamerIntTermId    = "TermId";
	public string animParamerIntViewCastNo = "ViewCastNo";
	public string animParamerIsViewCast     = "isViewCast";

	/// <summary>
	/// Assigned in Init; both actor properties read it without a null check, so Init must run
	/// first.
	/// </summary>
	List<MstEndingActorData> mEndingActorDataList;

	/// <summary>
	/// 現在のキャスト情報
	/// </summary>
	/// <returns>The actor.</returns>
	public MstEndingActorData nowEndingActor{
		get{
			// Returns null once every actor has been shown, e.g. with 3 actors and nowActorCount
			// 3.
			if( mEndingActorDataList.Count <= nowActorCount ) return null;
			
			return mEndingActorDataList[nowActorCount];
		}
	}
	
	/// <summary>
	/// 以前のキャスト情報
	/// </summary>
	/// <returns>The actor.</returns>
	public MstEndingActorData oldEndingActor{
		get{
			if( nowActorCount - 1<0 || mEndingActorDataList.Count < nowActorCount-1 ) return null;
			
			return mEndingActorDataList[nowActorCount - 1];
		}
	}
	
	/// <summary>
	/// チーム名が異なればそれを報告する
	/// </summary>
	public bool isChengeTeam
	{
		get{
			// False before the first ViewCast, because oldEndingActor is null while nowActorCount
			// is 0.
			if( oldEndingActor == null || nowEndingActor == null ) return false;
			
			return (nowEndingActor.teamId != oldEndingActor.teamId);
		}
	}
	
	public System.Action chengTaemCallback;
	
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="mEndingActorDataList">Actor list.</param>
	public void Init( List<MstEndingActorData> mEndingActorDataList, System.Action chengTaemCallback )
	{
		this.mEndingActorDataList = mEndingActorDataList;
		this.chengTaemCallback = chengTaemCallback;
		
		maxActorCount = this.mEndingActorDataList.Count;
		
		//次の演者を設定
		SetActorInfo();
	}

	/// <summary>
	/// 次アクターを設定
	/// </summary>
	public void SetActorInfo()
	{
		// Leaves the labels and image unchanged when the list is empty or exhausted.
		if( nowEndingActor == null ) return;
		
		//以下、キャラ画像、名前、キャスト名
		if( charaImageView != null ){
			//キャラ画像ロード
			charaImageView.LoadImage( nowEndingActor.charaProfileId );
		}
		//「キャラ名」入力
		UtilComponent.SetLabel(lblCharaName, nowEndingActor.charaName);
		//「キャスト名」入力
		UtilComponent.SetLabel(lblCastName, nowEndingActor.actorName);
		
	}
	
	/// <summary>
	/// キャストを表示
	/// </summary>
	public void ViewCast()
	{
		//Animation再生
		//アニメーションのチーム名を渡す
		castAnimator.SetInteger( animParamerIntTermId , nowEndingActor.teamId );
		// Alternates 0 and 1 between consecutive actors: actors at index 0 and 2 get 0, those at 1
		// and 3 get 1.
		castAnimator.SetInteger( animParamerIntViewCastNo, nowActorCount%2 );
		castAnimator.SetBool( animParamerIsViewCast , true );
		
		//次の演者に設定
		nowActorCount++;
	}
}
