/*
 * Asks the user to review the app on Google Play. On appear it reads isReview, isOption and the
 * callback from the display option and fills the texts. Both buttons send a status to the review
 * API, except cancel when opened from options, which only hides. On success, the REVIEW status
 * opens the store and hides with the callback. Any other status hides, then shows a follow-up
 * message outside options.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReviewModalController : ModalController
{
		public AdvActorCharaDataView advActorCharaDataView;
		public UILabel lblReviewInduction;
		public UILabel lblStoreNotice;
		public UILabel lblStoreButton;
		public UILabel lblCancelButton;

		private APP_DEFINE.REVIEW.REVIEW_STATUS reviewStatus;
		private string storeName;
		private string storeURL;
		private System.Action callback;
		private bool isOption;
		private bool isReview;

		protected override void ViewActionWillApper ()
		{
				if (modalDispOpt.option.ContainsKey ("isReview")) {
						isReview = (bool)modalDispOpt.option ["isReview"];
				}

				if (modalDispOpt.option.ContainsKey ("isOption")) {
						isOption = (bool)modalDispOpt.option ["isOption"];

				}

				if (modalDispOpt.Callback != null) {
						callback = modalDispOpt.Callback;

				}

				
				SetStoreInfo ();

				advActorCharaDataView.Init (APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID);

				var itemAmount = string.Empty;

				// itemAmount stays empty unless MODEL_CODE_BONUS_ITEM_DATA is non-null; the amount
				// shown then comes from REVIEW_ITEM_DATA.
				if (MST_CONFING.MODEL_CODE_BONUS_ITEM_DATA != null) {
						var data = MST_CONFING.GetItemApiDataWithList (MST_CONFING.REVIEW_ITEM_DATA);
						itemAmount = data.ItemNameWithQuantity ();
				}


				if(isReview){
						UtilComponent.SetLabel (lblReviewInduction, MST_CONFING.REVIEW_INDUCTION_TEXT);
						UtilComponent.SetLabel (lblStoreNotice, string.Format (MST_CONFING.REVIEW_INDUCTION_REWARD_TEXT, storeName, itemAmount));
				}else{
						UtilComponent.SetLabel (lblReviewInduction, MST_CONFING.REVIEW_INDUCTION_TEXT_RECEIVED);
						UtilComponent.SetLabel (lblStoreNotice, MST_CONFING.REVIEW_INDUCTION_REWARD_TEXT_RECEIVED);
				}

				// The button's own text is the format template, so the prefab text must hold {0}.
				// Once formatted, the placeholder is gone, and a second appearance leaves the text
				// unchanged.
				UtilComponent.SetLabel (lblStoreButton, string.Format (lblStoreButton.text, storeName));

				// When opened from options, the cancel button reads as a close button.
				if (isOption) {
						UtilComponent.SetLabel (lblCancelButton, MESSAGE_DEFINE.BUTTON.CLOSE);
				}

				base.ViewActionWillApper ();
		}

		private void SetStoreInfo ()
		{
				storeName = "GooglePlay";
				storeURL = MST_CONFING.STORE_ANDROID_URL_REVIEW;
		}

		public void OnReview ()
		{
				AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
				reviewStatus = APP_DEFINE.REVIEW.REVIEW_STATUS.REVIEW;
				ApiReview ();
		}

		public void OnVersionCancel ()
		{	
				// In the options case, cancel only hides the modal, with no sound, no API call and
				// no callback.
				if (isOption) {
						AppMgrs.scene.HideModal (false);
				} else {
						AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.CANCEL);
						reviewStatus = APP_DEFINE.REVIEW.REVIEW_STATUS.NOT_VERSION;
						ApiReview ();
				}

		}

		private void ApiReview ()
		{
				// The status is sent as the enum's integer value.
				IDictionary<object, object> reqParams = new Dictionary<object, object> () {
						{ "status", (int)reviewStatus },
				};

				var api =  new ApiAccess ("user/review/index", reqParams, ApiSuccessReview);

				AppMgrs.access.AccessSet (api);
		}

		/// レビューAPIの成功時
		private void ApiSuccessReview (Access access, AppData resultData)
		{
				// reviewStatus was set by the button that started the call, so the success handler
				// knows which path to take.
				if (reviewStatus == APP_DEFINE.REVIEW.REVIEW_STATUS.REVIEW) {
						// ストアに飛ばす
						Application.OpenURL (storeURL);
						// モーダルをおろす
						AppMgrs.scene.HideModal (false, callback, false);
				}else{
						if (isOption) {
								AppMgrs.scene.HideModal (false);
						}else{
								// Outside options, the follow-up message is shown only after this
								// modal finishes hiding.
								AppMgrs.scene.HideModal (false, ShowNavigationModal, true);
						}
				}
		}

		private void ShowNavigationModal ()
		{
				var option = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL);
				option.option ["message"] = MESSAGE_DEFINE.MODAL.REVIEW_NAVIGATION;
				// The confirm and cancel buttons both invoke the same stored callback.
				option.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.MODEL_CODE_OK, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {
						callback ();
				});

				option.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.MODEL_CODE_CANCEL, APP_DEFINE.SE_ID.CANCEL, (modalDispOpt) => {
						callback ();
				});

				AppMgrs.scene.ShowModal (option, false, true);
		}

}
