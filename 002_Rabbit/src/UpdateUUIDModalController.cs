using UnityEngine;

/// <summary>
/// Holds only the UUID input field.
/// </summary>
public class UpdateUUIDModalController : ModalController
{
	/// <summary>
	/// UUid入力フィールド
	/// </summary>
	public UIInput inputUUID;
}
