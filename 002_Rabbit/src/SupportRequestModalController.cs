/*
 * Modal that reads a FriendParamData from the required friendParam option and passes it to its
 * SupportDataView, if one is assigned. It then marks the view as prepared.
 */
using UnityEngine;

public class SupportRequestModalController : ModalController {

	public SupportDataView supportDataView;
	
	/*==============================================
    * PRIVATE    Function
    *==============================================*/
	protected override void ViewActionPrep() {
		
		FriendParamData friendParam = (FriendParamData)this.modalDispOpt.option["friendParam"];
		this.InitSupportData(friendParam);
		this.ViewPreped();
	}
	
	//助っ人の情報を更新
	void InitSupportData (FriendParamData friendParam)
	{
		if(this.supportDataView != null){
			//表示するサポート編成データを渡す
			this.supportDataView.Init(friendParam, null, null, true, true, false);
		}
	}
}
