/*
 * Result panel after getting a card. ViewActionPrep sends the scout result request, and only on
 * success does it load the card view, collect any additional items and call ViewPreped. Update
 * drives the Animator, setting shineCircle every frame and endroll once the named stay state is
 * reached. The additional-item dialog opens at most once, and the header and footer come back
 * either at once or when that dialog is cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScoutCatalogGetCardPanelController : PanelController
{
	public Transform trCardView;

	public Animator anim;

	public GameImageView balloonImageView;

	[Header("ButtonLabel")]
	public UILabel lblBackCatalog;

	public UILabel lblGoToTop;

	private MstScoutCharaData scoutCharaData;

	private int scoutPickUpId;

	private bool isDisplayedItemModal;

	[SerializeField]
	private Collider checkDisplayedModalCollider;

	private List<ItemApiData> additionalItemDataList = new List<ItemApiData>();

	private ScoutCatalogGetCardPanelDisplayOption getCardDispOpt => prefabDispOpt as ScoutCatalogGetCardPanelDisplayOption;

	private void Update()
	{
		anim.SetBool("shineCircle", value: true);
		// Compares the full path hash of layer 0 with the hash of the named state, so endroll is
		// set on every frame spent in that state.
		if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("shineCard.shineCardStay 0"))
		{
			anim.SetBool("endroll", value: true);
		}
	}

	protected override void ViewActionPrep()
	{
		lblBackCatalog.SetLabel(MST_MESSAGE.SCOUT_CATALOG.BACK_CATALOG);
		lblGoToTop.SetLabel(MST_MESSAGE.BUTTON.GO_TO_TOP);
		scoutCharaData = getCardDispOpt.scoutCharaData;
		scoutPickUpId = getCardDispOpt.scoutPickUpId;
		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_CATALOG]);
		// ViewPreped is not called here; it waits for the success handler.
		ApiSendScoutData();
	}

	private void ApiSendScoutData()
	{
		IDictionary<object, object> dictionary = new Dictionary<object, object>();
		int scoutCharaId = scoutCharaData.scoutCharaId;
		dictionary.Add("scout_chara_id", scoutCharaId);
		dictionary.Add("scout_pickup_id", scoutPickUpId);
		// Sends the scout entry and pick-up ids; errors go to ApiErrorViewApper, so that path
		// never reaches ViewPreped.
		ApiAccess ac = new ApiAccess("card/scout/result", dictionary, ApiSuccessSendScoutData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(ac);
	}

	private void ApiSuccessSendScoutData(Access access, AppData resultData)
	{
		CharaCardDataView charaCardDataView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trCardView);
		// The response may leave out additional_item_data, in which case the list stays empty and
		// no dialog is shown later.
		if (resultData["action"].ContainsKey("additional_item_data"))
		{
			AppData appData = resultData["action"]["additional_item_data"];
			foreach (AppData item in appData)
			{
				ItemApiData additionalItem = new ItemApiData(item);
				additionalItemDataList.Add(additionalItem);
			}
		}
		charaCardDataView.InitMaster(new ViewCharaData(scoutCharaData.mChara, scoutCharaData.isSecret));
		charaCardDataView.ViewWillApper();
		balloonImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_CATALOG]);
		ViewPreped();
	}

	public void OnBackCatalog()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		PageDisplayOption pdo = new ScoutCatalogPageDisplayOption();
		AppMgrs.scene.Next(pdo, true);
	}

	public void SynthesisPlaySE(APP_DEFINE.SE_ID seId)
	{
		AppMgrs.audio.PlaySe(seId);
	}

	public void DisplayAdditionalItemModal()
	{
		// With no items, or with the dialog already shown once, the header and footer come back at
		// once.
		if (additionalItemDataList.Count == 0 || isDisplayedItemModal)
		{
			AppMgrs.scene.ApearHeaderFooter(true, true);
			return;
		}
		isDisplayedItemModal = true;
		DialogManager.Show<GachaAdditionalItemDialog>().SetData(additionalItemDataList).SetCancelAction(delegate
		{
			AppMgrs.scene.ApearHeaderFooter(true, true);
		});
	}

	public void CheckDisplayedAdditionalItemModal()
	{
		// The collider is turned off first so it cannot start this check again.
		checkDisplayedModalCollider.enabled = false;
		DisplayAdditionalItemModal();
	}
}
