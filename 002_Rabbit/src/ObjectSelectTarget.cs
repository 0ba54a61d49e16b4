/*
 * Tracks the single object currently overlapping this trigger and passes selection on and off to
 * its ObjectCollider2D, so at most one overlapping object is marked selected at a time.
 */
using UnityEngine;

/// <summary>
/// 選択中のオブジェクト判定.
/// リストの中央などに置いたトリガーコライダーに重なっているオブジェクトを targetObject とする.
/// 重なったオブジェクトに ObjectCollider2D があれば選択状態を通知する.
/// </summary>
public class ObjectSelectTarget : MonoBehaviour
{
	/// <summary>
	/// 現在重なっているオブジェクト. 何にも重なっていなければ null.
	/// </summary>
	public GameObject targetObject { get; private set; }

	void OnTriggerEnter2D(Collider2D collision)
	{
		var obj = collision.gameObject;
		if (obj == targetObject) return;

		// 前の対象は選択解除
		SetSelected(targetObject, false);
		targetObject = obj;
		SetSelected(targetObject, true);
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		// Exits of objects other than the current target are ignored, so an older overlap leaving
		// keeps the newer selection.
		if (collision.gameObject != targetObject) return;

		SetSelected(targetObject, false);
		targetObject = null;
	}

	private void SetSelected(GameObject obj, bool isSelected)
	{
		if (obj == null) return;
		var oc = obj.GetComponent<ObjectCollider2D>();
		if (oc != null)
		{
			oc.OnSelected(isSelected);
		}
	}
}
