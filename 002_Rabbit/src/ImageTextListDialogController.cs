/*
 * Shows a paged list of images with optional captions, each page numbered by its position out of
 * the total. SetData takes the image paths and the captions as two parallel lists, wires every
 * decide button to close the dialog, and builds the pages. The close button is moved under the
 * last page. The scroll list is prepared one frame after the show animation begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageTextListDialogController : BaseDialogController
{
	public ImageTextItemOne imageViewBase;
	public ScrollListComponent scrollListComponent;
	public UICenterOnChild centerOnChild;
	[SerializeField] ButtonComponent[] decideButtonArray;

	public override string Path
	{
		get { return "Prefabs/Dialog/ImageTextListDialog"; }
	}

	/// <summary>
	/// ダイアログを表示する前に呼び出す初期処理
	/// デリゲートや情報の引き渡しを行う
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		// 画像データリストを取得する
		List<string> list = this.GetArgs<List<string>>(0, args);
		if (list == null)
		{
			list = new List<string>();
		}
		// メッセージのリスト
		List<string> messageList = this.GetArgs<List<string>>(1, args);
		if (messageList == null) {
		    messageList = new List<string> ();
		}

		for (int i = 0; i < decideButtonArray.Length; i++) {
			// Every decide button closes the dialog through OnCloseButton on click.
			decideButtonArray [i].BtnInit (OnCloseButton, ButtonComponent.Trigger.OnClick);
		}

		this.InstantiateImageViewList(list, messageList);
		return this;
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
	
	private void InstantiateImageViewList(List<string> imagePathList, List<string> messageList)
	{
		Transform imageParet = null;
		for (int index = 0; index < imagePathList.Count; index++)
		{
			var path = imagePathList[index];
			var itemOne = GameObject.Instantiate(imageViewBase) as ImageTextItemOne;
			// Numbering is 1-based: the third of five images gets 3 and 5.
			itemOne.SetItemIndex(index + 1, imagePathList.Count);
			itemOne.LoadImageName(path);
			itemOne.gameObject.SetActive(true);
			// テキストも存在している場合
			if(messageList.Count > index) {
			    itemOne.SetMessage (messageList[index]);
			}
			scrollListComponent.AddObject(itemOne.gameObject);
			if (index == imagePathList.Count - 1) {
				imageParet = itemOne.transform;
			}
		}
		// With no images, the close button keeps its original parent.
		if( imageParet != null && closeButton != null) {
			closeButton.transform.SetParent (imageParet, false);
		}
		scrollListComponent.AddEnd();
	}
	
	public void OnPushNext(){
		scrollListComponent.OnNext();
	}
	
	public void OnPushBack(){
		scrollListComponent.OnBack();
	}
}
