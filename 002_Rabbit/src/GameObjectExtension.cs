using UnityEngine;
using System;

/// <summary>
/// Unity objects compare equal to null once destroyed, so the null checks here also skip destroyed
/// objects.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// NULLセーフ参照版 SetActive
    /// </summary>
    /// <param name="self"></param>
    /// <param name="value"></param>
    public static void SafeActive(this GameObject self, bool value = true)
    {
        if (self != null)
        {
            self.SetActive(value);
        }
    }

    /// <summary>
    /// NULLセーフ参照版 SetActive
    /// </summary>
    /// <param name="self"></param>
    /// <param name="value"></param>
    public static void SafeActive(this MonoBehaviour self, bool value = true)
    {
        if (self != null)
        {
            self.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// NULLセーフ参照版 SetActive
    /// </summary>
    /// <param name="self"></param>
    /// <param name="value"></param>
    public static void SafeActive(this GameObject[] self, bool value)
    {
        if (self != null)
        {
            // Each element is checked as well; null or destroyed elements are skipped.
            foreach (GameObject equip in self) equip.SafeActive(value);
        }
    }

    /// <summary>
    /// コンポーネントの削除(遅延実行)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponent<T>(this GameObject self)
        where T : Component
    {
        // Destroy takes effect at the end of the frame, so the component is still found by
        // GetComponent until then.
        UnityEngine.Object.Destroy(self.SafeGetComponent<T>());
    }

    /// <summary>
    /// コンポーネントの削除(遅延実行)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponent<T>(this Component self)
        where T : Component
    {
        UnityEngine.Object.Destroy(self.SafeGetComponent<T>());
    }

    /// <summary>
    /// コンポーネントを削除(即時実行)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponentImmediate<T>(this GameObject self)
        where T : Component
    {
        // DestroyImmediate removes the component at once; Destroy is the usual choice during play.
        UnityEngine.Object.DestroyImmediate(self.SafeGetComponent<T>());
    }

    /// <summary>
    /// コンポーネントを削除(即時実行)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponentImmediate<T>(this Component self)
        where T : Component
    {
        UnityEngine.Object.DestroyImmediate(self.SafeGetComponent<T>());
    }

    /// <summary>
    /// コンポーネント達の削除
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponents<T>(this GameObject self)
        where T : Component
    {
        // Every component of type T is removed, not only the first, each one at the end of the
        // frame.
        foreach (T component in self.GetComponents<T>())
        {
            UnityEngine.Object.Destroy(component);
        }
    }

    /// <summary>
    /// コンポーネント達の削除
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    public static void RemoveComponents<T>(this Component self)
        where T : Component
    {
        foreach (T component in self.GetComponents<T>())
        {
            UnityEngine.Object.Destroy(component);
        }
    }

    /// <summary>
    /// コンポーネントの追加(無ければ追加する 初期値の指定が可能)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <param name="init"></param>
    /// <returns></returns>
    public static T AddComponentIfNull<T>(this GameObject self, Action<T> init = null)
        where T : Component
    {
        // A null or destroyed object returns null instead of throwing.
        if (self == null)
        {
            return null;
        }

        T component = self.GetComponent<T>();

        if (component == null)
        {
            component = self.AddComponent<T>();

            // The init callback runs only when the component is newly added, never on one that
            // already exists.
            if (init != null)
            {
                init(component);
            }
        }

        return component;
    }


    /// <summary>
    /// コンポーネント取得 NULLの場合はNULLを返す
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static T SafeGetComponent<T>(this GameObject self)
        where T : Component
    {
        return null == self ? null : self.GetComponent<T>();
    }

    /// <summary>
    /// コンポーネント取得 NULLの場合はNULLを返す
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static T SafeGetComponent<T>(this Component self)
        where T : Component
    {
        return null == self ? null : self.GetComponent<T>();
    }

    /// <summary>
    /// 子供からコンポーネント取得 NULLの場合はNULLを返す
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static T SafeGetComponentInChildren<T>(this GameObject self)
        where T : Component
    {
        return null == self ? null : self.GetComponentInChildren<T>();
    }

    /// <summary>
    /// 子供からコンポーネント取得 NULLの場合はNULLを返す
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static T SafeGetComponentInChildren<T>(this Component self)
        where T : Component
    {
        return null == self ? null : self.GetComponentInChildren<T>();
    }

    /// <summary>
    /// レイヤーの設定
    /// </summary>
    /// <param name="self"></param>
    /// <param name="layer"></param>
    public static void SetLayer(this GameObject self, int layer)
    {
        // SetLayer and SetTag recurse through every descendant, so deep hierarchies cost one call
        // per object.
        self.layer = layer;

        foreach (Transform child in self.transform)
        {
            child.gameObject.SetLayer(layer);
        }
    }

    /// <summary>
    /// タグの設定
    /// </summary>
    /// <param name="self"></param>
    /// <param name="tagName"></param>
    public static void SetTag(this GameObject self, string tagName)
    {
        // Assigning a tag that is not defined in the project's tag list makes Unity throw.
        self.tag = tagName;

        foreach (Transform child in self.transform)
        {
            child.gameObject.SetTag(tagName);
        }
    }

    /// <summary>
    /// オブジェクトの中から指定した名前のゲームオブジェクト付コンポーネントを取得
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T FindComponentsInChildren<T>(this GameObject self, string name) where T : Component
    {
        // The search includes inactive children and the object itself, and returns the first name
        // match in hierarchy order.
        foreach (T t in self.GetComponentsInChildren<T>(true))
        {
            if (t.name == name)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// 再帰的にレイヤーを指定する
    /// </summary>
    /// <param name="o"></param>
    /// <param name="layer"></param>
    public static void SetLayerRecursive(this GameObject o, int layer)
    {
        // Same result as SetLayer, done through a private recursive helper over transforms.
        SetLayerInternal(o.transform, layer);
    }

    /// <summary>
    /// 再帰的にレイヤーを指定する
    /// </summary>
    /// <param name="t"></param>
    /// <param name="layer"></param>
    static void SetLayerInternal(Transform t, int layer)
    {
        t.gameObject.layer = layer;

        foreach (Transform child in t)
        {
            SetLayerInternal(child, layer);
        }
    }
}
