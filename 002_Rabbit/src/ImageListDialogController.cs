/*
 * Shows a paged list of images built from the paths passed to SetData. Each path gets a copy of
 * imageViewBase added to the scroll list, and the decide button is moved under the last image's
 * transform. The scroll list is prepared one frame after the show animation starts, and the next
 * and back handlers step through its pages.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageListDialogController : BaseDialogController
{
	public GameImageView imageViewBase;
	public ScrollListComponent scrollListComponent;
	public BoxCollider endCollider;
	
	// ============================================================================
	// BaseDialogController Stateパターン関連メソッド

	public override string Path
	{
		get { return "Prefabs/Dialog/ImageListDialog"; }
	}
	
	/// <summary>
	/// ダイアログを表示する前に呼び出す初期処理
	/// デリゲートや情報の引き渡しを行う
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		// 画像データリストを取得する
		List<string> list = this.GetArgs<List<string>>(0, args);
		// A null list gives an empty scroll list rather than an error.
		if (list == null)
		{
			list = new List<string>();
		}

		this.InstantiateImageViewList(list);
		return this;
	}

	/// <summary>表示の準備を行うメソッド</summary>
	protected override void ViewActionPrep()
	{
		ViewPreped();
	}
	
	// ============================================================================
	// ポップアップダイアログ特有メソッド

	public override void PlayShowAnimation()
	{
		base.PlayShowAnimation();
		CallbackWaitForFrame(() => 
		{
			scrollListComponent.SetViewPrep(true);
		}, 1);
	}
	
	private void InstantiateImageViewList(List<string> imagePathList)
	{
		Transform imageParet = null;
		// Each pass overwrites imageParet, so after the loop it holds the last image's transform.
		foreach( var path in imagePathList)
		{
			var imageView = GameObject.Instantiate(imageViewBase) as GameImageView;
			imageView.LoadImageName(path);
			imageView.gameObject.SetActive(true);
			scrollListComponent.AddObject(imageView.gameObject);
			imageParet = imageView.transform;
		}
		// With no images, the decide button keeps its original parent.
		if( imageParet != null && decideButton != null) {
			decideButton.transform.SetParent (imageParet, false);
		}
		scrollListComponent.AddEnd();
	}

	
	public void OnPushNext(){
		scrollListComponent.OnNext();
	}
	
	public void OnPushBack(){
		scrollListComponent.OnBack();
	}
	
	/// <summary>
	/// Empty body, so the back button does nothing here.
	/// </summary>
	public override void OnAndroidBackButton ()
	{
	}
}
