/*
 * Loads a brooch's item image by ID and shows the fixed frame only when the lock status is
 * UNREMOVABLE.
 */
using UnityEngine;

public class BroochDataView : PrefabBehaviour
{
	[SerializeField]
	private GameImageView broochImage;

	[SerializeField]
	private GameObject fixedFrameObject;

	public void SetBroochImage(int id, BroochApiData.EQUIP_LOCK_STATUS status)
	{
		broochImage.LoadItemImage(id);
		fixedFrameObject.SafeActive(status == BroochApiData.EQUIP_LOCK_STATUS.UNREMOVABLE);
	}
}
