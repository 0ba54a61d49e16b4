using UnityEngine;

/// <summary>
/// コンポーネントの拡張.
/// </summary>
public static class ComponentExtension
{
	/// <summary>
	/// コンポーネントのオブジェクトのアクティブ状態を設定する(NULLセーフ).
	/// </summary>
	public static void SetActive(this Component self, bool value)
	{
		if (self != null)
		{
			self.gameObject.SetActive(value);
		}
	}
}
