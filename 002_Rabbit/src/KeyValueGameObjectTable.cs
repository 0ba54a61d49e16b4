/*
 * Serializable key/value entry pairing a model-code change type with a GameObject. The constructor
 * passes both values to the KeyAndValue base.
 */
using Serialize;
using UnityEngine;

// GameObject型用Keyと紐付けたい値を格納するためのスクリプト
// 今は、モデル名称名に追従して、個性化する部分を変更する処理に使用

/// <summary>
/// GameObject型用Keyと紐付けたい値を格納するためのスクリプト
/// </summary>
[System.Serializable]
public class KeyValueGameObjectTable : KeyAndValue<APP_DEFINE.MODEL_CODE.CHANGE_TYPE, GameObject> {
	public KeyValueGameObjectTable(APP_DEFINE.MODEL_CODE.CHANGE_TYPE key, GameObject value) : base(key, value) { }
}
