using UnityEngine;

/// <summary>
/// ObjectSelectTarget に選ばれる側のコライダー.
/// 選択中だけ selectedObjects を表示し、選択外では unSelectedObjects を表示する.
/// </summary>
public class ObjectCollider2D : MonoBehaviour
{
	public GameObject[] selectedObjects;
	public GameObject[] unSelectedObjects;

	/// <summary>
	/// 選択中かどうか.
	/// </summary>
	public bool isSelected { get; private set; }

	/// <summary>
	/// 選択状態の変更.
	/// </summary>
	public void OnSelected(bool isSelected)
	{
		this.isSelected = isSelected;
		SetActive(selectedObjects, isSelected);
		SetActive(unSelectedObjects, !isSelected);
	}

	private static void SetActive(GameObject[] objects, bool isActive)
	{
		if (objects == null) return;
		foreach (var obj in objects)
		{
			UtilComponent.SetActive(obj, isActive);
		}
	}
}
