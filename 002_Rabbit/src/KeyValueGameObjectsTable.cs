/*
 * A serializable pairing of an int key with a GameObject array.
 */
using UnityEngine;

[System.Serializable]
public class KeyValueGameObjectsTable : Serialize.KeyAndValue<int, GameObject[]>
{
    public KeyValueGameObjectsTable(int key, GameObject[] value) : base(key, value)
    {
    }
}
