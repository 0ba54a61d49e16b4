using UnityEngine;

/// <summary>
/// UtilComponent の拡張メソッド版.
/// ウィジェット・コンポーネントに対して NULL セーフで値を設定する.
/// </summary>
public static class UtilComponentExtension
{
	/// <summary>
	/// スプライト名を設定する(NULLセーフ).
	/// </summary>
	public static void SetSprite(this UISprite self, string spriteName)
	{
		UtilComponent.SetSprite(self, spriteName);
	}

	/// <summary>
	/// スプライトの色を設定する(NULLセーフ).
	/// </summary>
	public static void SafeSetSprite(this UISprite self, Color color)
	{
		UtilComponent.SetSprite(self, color);
	}

	/// <summary>
	/// テキストを設定する(NULLセーフ).
	/// </summary>
	public static void SafeSetText(this UILabel self, string text)
	{
		UtilComponent.SetLabel(self, text);
	}

	/// <summary>
	/// スライダーの値を設定する(NULLセーフ).
	/// </summary>
	public static void SetSlider(this UISlider self, float value)
	{
		if (self == null) return;
		self.value = value;
	}

	/// <summary>
	/// ウィジェットの色を設定する(NULLセーフ).
	/// </summary>
	public static void SetWidgetColor(this UIWidget self, Color color)
	{
		UtilComponent.SetWidgetColor(self, color);
	}

	/// <summary>
	/// コライダーの有効状態を設定する(NULLセーフ).
	/// </summary>
	public static void SetBoxCollider(this Collider self, bool enabled)
	{
		UtilComponent.SetBoxCollider(self, enabled);
	}

	/// <summary>
	/// ローカルの位置・スケール・回転を保ったまま親を付け替える.
	/// </summary>
	public static void ReParentTransform(this Transform self, Transform parent)
	{
		UtilComponent.ReParentTransform(self, parent);
	}

	/// <summary>
	/// 子オブジェクトを全て破棄する.
	/// </summary>
	public static void DestroyChildren(this Transform self)
	{
		UtilComponent.DestroyChildren(self);
	}

	/// <summary>
	/// 子オブジェクトを全て破棄する.
	/// </summary>
	public static void DestroyChildren(this GameObject self)
	{
		UtilComponent.DestroyChildren(self);
	}

	/// <summary>
	/// オブジェクトを破棄する(NULLセーフ).
	/// </summary>
	public static void DestroyObj(this Component self)
	{
		UtilComponent.DestroyObj(self);
	}

	/// <summary>
	/// 数値を列挙値に変換する. 定義されていない値は既定値になる.
	/// </summary>
	public static T ConvertEnumVaule<T>(this int self)
	{
		return UtilComponent.ConvertEnumVaule<T>(self);
	}
}
