/*
 * Serializable settings asset listing scene groups. Each GroupData has a Main, Sub or Parts type,
 * an enable flag and an array of SceneData entries, and each scene can list parts indices. The
 * generic base class loads it from Resources at Settings/SceneSetting, a path built from the class
 * name.
 */
using UnityEngine;


namespace Syrobex
{
    /// <summary>
    /// Registers a display name and description with order -100, below the attribute's default
    /// order of 0.
    /// </summary>
    [Settings("シーン",
        "使用するシーンを定義します。\n" +
        "一番上にあるシーンがアプリ起動時に最初に起動するシーンになります。\n" +
        "シーンはメイン・サブ・パーツという3つのグループタイプに分けられます。\n" +
        "メインシーンに遷移する場合は前回までのシーンはすべて削除されます。\n" +
        "メインシーンは新規に読み込まれるためRenderSettingsやNavMeshといったシーンに依存する情報を使用できます。\n" +
        "サブシーンに遷移する場合は前回のシーンを残します。\n" +
        "メインシーンを残したままシーンを読み込みたい場合に使用してください。\n" +
        "パーツシーンは遷移することはできませんが通常のシーンに付属して読み込ませることができます。\n" +
        "パーツシーンは付属するシーン間で遷移する限り読み込み直されることはありません。\n" +
        "グループの右にあるチェックを外すことでグループ内のシーンを無効化できます。\n" +
        "グループヘッダーで右クリックすると移動と削除ができます。\n" +
        "シーンエリアでクリックするとシーンを開け、シーン名の右にあるコンテキストメニューを押すと移動と削除もできます。"
    , -100)]
    public class SceneSetting : SyrobexScriptableObject<SceneSetting>
    {
        [System.Serializable]
        public class GroupData
        {
            public GroupType type;
            public string name = string.Empty;
            public bool enable = true;

            /// <summary>
            /// Arrays start empty rather than null, so a newly created instance can be iterated
            /// without null checks.
            /// </summary>
            public SceneData[] scenes = new SceneData[0];
        }

        [System.Serializable]
        public class SceneData
        {
            public int id;
            public string name = string.Empty;
            public string description = string.Empty;

            /// <summary>
            /// パーツシーンのインデックス配列
            /// これが指すパーツシーンは シーンが開くタイミングで自動的に読み込まれる
            /// </summary>
            public int[] parts = new int[0];
        }

        public enum GroupType
        {
            Main,
            Sub,
            Parts
        }

        /// <summary>
        /// メモリクリーンアップ
        /// シーン遷移時に フレームワーク領域が管理している参照を破棄する (Resouces.UnloadUnusedを同時に使用することが推奨)
        /// </summary>
        public bool isMemoryCleanup;

        /// <summary>
        /// Top-level list of groups, kept in the order stored in the asset.
        /// </summary>
        public GroupData [] groups = new GroupData[0];
    }
}
