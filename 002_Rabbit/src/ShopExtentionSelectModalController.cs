/*
 * Forwards the two extension button taps to the actions held in its
 * ShopExtentionSelectModalDisplayOption, and does nothing when an action is null.
 */
using UnityEngine;

public class ShopExtentionSelectModalController : ModalController {

	private ShopExtentionSelectModalDisplayOption modalOption{
		get { return (ShopExtentionSelectModalDisplayOption)this.modalDispOpt;}
	}

	public void OnTapMemberExtention(){
		if (modalOption.onTapMember != null) {
			modalOption.onTapMember();
		}
	}

	public void OnTapMaterialStorageExtention(){
		if (modalOption.onTapMaterialStorage != null) {
			modalOption.onTapMaterialStorage ();
		}
	}
}
