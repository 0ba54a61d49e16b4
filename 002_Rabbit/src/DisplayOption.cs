using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes one prefab display by holding its prefab path and default title/message entries. It
/// links back to the PrefabBehaviour built from it, which PrefabBehaviour.Initialize sets through
/// SetBehaviour, so that GetBehaviour can later cast that behaviour to a concrete type.
/// </summary>
public class DisplayOption
{
    protected string _prefabPath = string.Empty;
    public IDictionary<string, object> _default = new Dictionary<string, object> { { "title", string.Empty }, { "message", string.Empty } };

    /// <summary>
    /// プレハブのファイルパス
    /// </summary>
    public virtual string prefabPath { get { return this._prefabPath; } }

    /// <summary>
    /// プレハブ子の汎用コントローラ
    /// </summary>
    public PrefabBehaviour behaviour { get; protected set; }

    /// <summary>
    /// 汎用コントローラ付きオブジェクトの取得
    /// </summary>
    public void SetBehaviour(PrefabBehaviour prefabBehavior)
    {
        this.behaviour = prefabBehavior;
    }

    public T GetBehaviour<T>() where T : PrefabBehaviour
    {
        return PrefabBehaviour.CastPrefabBehaviour<T>(this.behaviour);
    }

    public DisplayOption() { }

    public DisplayOption(string prefabPath)
    {
        this._prefabPath = prefabPath;
    }

    /// <summary>
    /// DisplayOptionの汎用キャスト
    /// </summary>
    public static T CastDisplayOption<T>(DisplayOption dispOpt) where T : DisplayOption
    {
        // A null option or an option of another type gives null instead of an
        // InvalidCastException.
        if (dispOpt == null) return null;
        if (!(dispOpt is T)) return null;

        return (T)dispOpt as T;
    }

    /// <summary>
    /// PrefabBehaviour.Load is passed only the path string, so it wraps it in a new DisplayOption;
    /// the loaded behaviour is linked to that new option, not to this instance.
    /// </summary>
    public virtual T LoadPrefabBehaviour<T>(Transform parentTr, string nameSufix = null) where T : PrefabBehaviour
    {
        return PrefabBehaviour.Load<T>(this.prefabPath, parentTr, nameSufix);
    }
}
