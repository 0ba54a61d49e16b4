/*
 * Static helpers that set text, activity, sprites, colours, inputs and colliders on UI parts while
 * silently skipping null targets, and that load, copy, re-parent, create and destroy objects.
 * GetPreLoadPrefab keeps prefabs loaded from Resources in Cache.preLoadPrefab and loads again on a
 * miss, while both Load overloads forward to PrefabBehaviour. Because the class derives from
 * MonoBehaviour, the statics can call Instantiate and Destroy directly. The rest converts ints to
 * enums, waits frames then seconds in a coroutine, and works out stone counts after spending
 * without touching the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コンポーネント操作ユーティリティ.
/// ContentsBehaviour の基底であり、null を許すUI部品の設定・生成・破棄の静的関数を持つ.
/// </summary>
public class UtilComponent : MonoBehaviour
{
	#region Label

	/// <summary>
	/// ラベルに文字列を設定する.
	/// </summary>
	public static void SetLabel(UILabel label, string text)
	{
		if (label == null) return;
		label.text = text;
	}

	/// <summary>
	/// ラベルに数値を設定する.
	/// </summary>
	/// <param name="isComma">3桁区切りにするか.</param>
	public static void SetLabel(UILabel label, int value, bool isComma = true)
	{
		// "#,0" adds group separators from the current culture: under a culture that groups by
		// comma, 1234567 becomes 1,234,567, and the 0 placeholder keeps zero as "0".
		SetLabel(label, isComma ? value.ToString("#,0") : value.ToString());
	}

	/// <summary>
	/// ラベルに数値を設定する.
	/// </summary>
	/// <param name="isComma">3桁区切りにするか.</param>
	public static void SetLabel(UILabel label, long value, bool isComma = true)
	{
		// Same as the int overload, so values beyond int range also get separators.
		SetLabel(label, isComma ? value.ToString("#,0") : value.ToString());
	}

	#endregion

	#region Active

	/// <summary>
	/// アクティブ状態を設定する.
	/// </summary>
	public static void SetActive(GameObject obj, bool isActive)
	{
		if (obj == null) return;
		obj.SetActive(isActive);
	}

	/// <summary>
	/// コンポーネントのオブジェクトのアクティブ状態を設定する.
	/// </summary>
	public static void SetActive(Component component, bool isActive)
	{
		if (component == null) return;
		component.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// コンポーネント全てのオブジェクトのアクティブ状態を設定する.
	/// </summary>
	public static void SetActive(Component[] components, bool isActive)
	{
		if (components == null) return;
		foreach (Component component in components)
		{
			// Null entries are skipped by the single-component overload, so one missing element
			// does not stop the rest.
			SetActive(component, isActive);
		}
	}

	/// <summary>
	/// このオブジェクトのアクティブ状態を設定する.
	/// </summary>
	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	#endregion

	#region Sprite / Texture / Widget

	/// <summary>
	/// スプライト名を設定する.
	/// </summary>
	public static void SetSprite(UISprite sprite, string spriteName)
	{
		if (sprite == null) return;
		sprite.spriteName = spriteName;
	}

	/// <summary>
	/// スプライトの色を設定する.
	/// </summary>
	public static void SetSprite(UISprite sprite, Color color)
	{
		if (sprite == null) return;
		sprite.color = color;
	}

	/// <summary>
	/// スプライトの塗りつぶし量を設定する.
	/// </summary>
	public static void SetFillAmount(UISprite sprite, float amount)
	{
		if (sprite == null) return;
		sprite.fillAmount = amount;
	}

	/// <summary>
	/// テクスチャのマテリアルを設定する.
	/// </summary>
	public static void SetTexture(UITexture texture, Material material)
	{
		if (texture == null) return;
		texture.material = material;
	}

	/// <summary>
	/// テクスチャの色を設定する.
	/// </summary>
	public static void SetTexture(UITexture texture, Color color)
	{
		if (texture == null) return;
		texture.color = color;
	}

	/// <summary>
	/// ウィジェットの色を設定する.
	/// </summary>
	public static void SetWidgetColor(UIWidget widget, Color color)
	{
		if (widget == null) return;
		widget.color = color;
	}

	/// <summary>
	/// ウィジェットをピクセルパーフェクトにする.
	/// </summary>
	public static void SetWidgetPixelPerfect(UIWidget widget)
	{
		if (widget == null) return;
		widget.MakePixelPerfect();
	}

	/// <summary>
	/// 入力欄に文字列を設定する.
	/// </summary>
	public static void SetInput(UIInput input, string text)
	{
		if (input == null) return;
		input.value = text;
	}

	/// <summary>
	/// コライダーの有効状態を設定する.
	/// </summary>
	public static void SetBoxCollider(Collider collider, bool enabled)
	{
		if (collider == null) return;
		collider.enabled = enabled;
	}

	#endregion

	#region Object

	/// <summary>
	/// プリロード済みのプレハブを取得する.
	/// キャッシュになければ Resources から読み込んでキャッシュする.
	/// </summary>
	/// <param name="prefabPath">プレハブのパス.</param>
	public static GameObject GetPreLoadPrefab(string prefabPath)
	{
		GameObject prefab;
		// A cached entry that is null, or a destroyed object under Unity's == null, counts as a
		// miss and is loaded again.
		if (Cache.preLoadPrefab.TryGetValue(prefabPath, out prefab) && prefab != null)
		{
			return prefab;
		}
		prefab = Resources.Load(prefabPath) as GameObject;
		// A failed load is logged and returns null without caching, so the next call tries again.
		if (prefab == null)
		{
			AppDebug.LogError("[PreLoadPrefab LoadError] path = " + prefabPath, AppDebug.LogType.File);
			return null;
		}
		// Indexer assignment overwrites a stale entry, where Add would throw on the existing key.
		Cache.preLoadPrefab[prefabPath] = prefab;
		return prefab;
	}

	/// <summary>
	/// プレハブを読み込んでインスタンスを作り、表示オプションで初期化して親の下に置く.
	/// </summary>
	public static T Load<T>(DisplayOption prefabDispOpt, Transform parentTr, string nameSufix = null) where T : PrefabBehaviour
	{
		return PrefabBehaviour.Load<T>(prefabDispOpt, parentTr, nameSufix);
	}

	/// <summary>
	/// プレハブを読み込んでインスタンスを作り、親の下に置く.
	/// </summary>
	public static T Load<T>(string prefabPath, Transform parentTr, string nameSufix = null) where T : PrefabBehaviour
	{
		return PrefabBehaviour.Load<T>(prefabPath, parentTr, nameSufix);
	}

	/// <summary>
	/// オブジェクトを複製し、親の下に置く.
	/// 複製元のローカル位置・スケール・回転を保つ.
	/// </summary>
	/// <param name="original">複製元.</param>
	/// <param name="parent">親.</param>
	/// <param name="isActive">複製後のアクティブ状態.</param>
	/// <param name="name">名前(nullなら複製元の名前).</param>
	public static GameObject CopyGameObject(GameObject original, Transform parent, bool isActive = true, string name = null)
	{
		if (original == null) return null;
		// Instantiated without a parent; ReParentTransform then restores the original's local
		// values under the new parent.
		GameObject copy = Instantiate(original);
		ReParentTransform(copy.transform, parent);
		// An empty name also falls back to the original's, which drops the "(Clone)" suffix Unity
		// adds.
		copy.name = string.IsNullOrEmpty(name) ? original.name : name;
		copy.SetActive(isActive);
		return copy;
	}

	/// <summary>
	/// コンポーネントのオブジェクトを複製し、親の下に置く.
	/// </summary>
	public static GameObject CopyGameObject(Component original, Transform parent, bool isActive = true, string name = null)
	{
		if (original == null) return null;
		return CopyGameObject(original.gameObject, parent, isActive, name);
	}

	/// <summary>
	/// 親を付け替える.
	/// ローカル位置・スケール・回転を保つ.
	/// </summary>
	public static void ReParentTransform(Transform target, Transform parent)
	{
		if (target == null) return;
		Vector3 position = target.localPosition;
		Vector3 scale = target.localScale;
		Quaternion rotation = target.localRotation;
		// Setting parent this way keeps world values and changes the local ones, so the saved
		// locals are written back afterwards.
		target.parent = parent;
		target.localPosition = position;
		target.localScale = scale;
		target.localRotation = rotation;
	}

	/// <summary>
	/// 空のオブジェクトを親の下に作る.
	/// </summary>
	/// <param name="name">名前.</param>
	/// <param name="parent">親.</param>
	public static Transform MakeTranceform(string name, Transform parent)
	{
		Transform tr = new GameObject(name).transform;
		// Local values are reset so the new object sits at the parent's origin with unit scale and
		// no rotation.
		tr.parent = parent;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;
		tr.localRotation = Quaternion.identity;
		return tr;
	}

	/// <summary>
	/// 子オブジェクトの一覧を取得する.
	/// </summary>
	public static List<GameObject> GetAllChildren(GameObject parent)
	{
		List<GameObject> children = new List<GameObject>();
		if (parent == null) return children;
		// Depth first: each child is followed by all its descendants, so for A with children B
		// (which has child C) and D, the result is B, C, D.
		foreach (Transform child in parent.transform)
		{
			children.Add(child.gameObject);
			children.AddRange(GetAllChildren(child.gameObject));
		}
		return children;
	}

	/// <summary>
	/// 子オブジェクトを全て破棄する.
	/// </summary>
	public static void DestroyChildren(GameObject parent)
	{
		if (parent == null) return;
		DestroyChildren(parent.transform);
	}

	/// <summary>
	/// 子オブジェクトを全て破棄する.
	/// 破棄はフレーム終わりなので、その前に親から外す.
	/// </summary>
	public static void DestroyChildren(Transform parent)
	{
		if (parent == null) return;
		// Collected into a list first, because detaching children while enumerating the transform
		// would disturb the enumeration.
		List<Transform> children = new List<Transform>();
		foreach (Transform child in parent)
		{
			children.Add(child);
		}
		foreach (Transform child in children)
		{
			child.parent = null;
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// オブジェクトを破棄する.
	/// </summary>
	public static void DestroyObj(GameObject obj)
	{
		if (obj == null) return;
		Destroy(obj);
	}

	/// <summary>
	/// コンポーネントのオブジェクトを破棄する.
	/// </summary>
	public static void DestroyObj(Component component)
	{
		if (component == null) return;
		Destroy(component.gameObject);
	}

	#endregion

	#region Other

	/// <summary>
	/// 数値を列挙値に変換する.
	/// 定義されていない値は既定値になる.
	/// </summary>
	public static T ConvertEnumVaule<T>(int value)
	{
		// The value must be exactly a named member, so for a flags enum with members 1 and 2 the
		// combined value 3 is treated as undefined; T must be an enum whose underlying type is int
		// for IsDefined to accept the value.
		if (!Enum.IsDefined(typeof(T), value))
		{
			// default(T) is the zero value, which need not be a named member.
			return default(T);
		}
		return (T)Enum.ToObject(typeof(T), value);
	}

	/// <summary>
	/// 移動量がいずれかの軸でサイズ以上か.
	/// </summary>
	public static bool CheckDiffSize(Vector2 diff, Vector2 size)
	{
		// True once either axis reaches its size, with signs ignored: diff (-5, 1) against size
		// (5, 10) returns true.
		return Mathf.Abs(diff.x) >= size.x || Mathf.Abs(diff.y) >= size.y;
	}

	/// <summary>
	/// 指定フレーム数待ち、さらに指定秒数待つ.
	/// </summary>
	/// <param name="seconds">待つ秒数.</param>
	/// <param name="frames">待つフレーム数.</param>
	public static IEnumerator WaitForFPS(float seconds, int frames)
	{
		// Frames are waited before seconds: frames 2 with seconds 0 yields two null frames and
		// skips the timed wait; zero or negative values skip that part.
		while (0 < frames)
		{
			--frames;
			yield return null;
		}
		if (0f < seconds)
		{
			yield return new WaitForSeconds(seconds);
		}
	}

	/// <summary>
	/// 有償石の消費後の残り数.
	/// 無償石から先に消費する.
	/// </summary>
	/// <param name="consumeCount">消費数.</param>
	/// <param name="isPaidCoinOnly">有償石のみ消費するか.</param>
	/// <returns>[0]:無償石の残り、[1]:有償石の残り.</returns>
	public static List<int> GetAfterConsumedStoneCountList(int consumeCount, bool isPaidCoinOnly = false)
	{
		// Works on local copies of the cached counts, so the cache itself is not changed.
		int free = Cache.user.param.freePaidCoin;
		int paid = Cache.user.param.paidCoin;
		if (isPaidCoinOnly)
		{
			// Free stones are left alone, and spending more than the paid count returns a negative
			// paid value as is.
			paid -= consumeCount;
		}
		else
		{
			// Free stones are spent first: free 30, paid 100, spending 50 takes 30 free and 20
			// paid, giving [0, 80].
			int fromFree = Mathf.Min(free, consumeCount);
			free -= fromFree;
			paid -= consumeCount - fromFree;
		}
		return new List<int> { free, paid };
	}

	#endregion
}
