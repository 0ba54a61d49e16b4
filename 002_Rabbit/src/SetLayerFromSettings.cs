/*
 * Converts a single-layer mask into its layer index, e.g. value 256 gives 8.
 */
using UnityEngine;

// レイヤ番号からレイヤIDに変換する
public class SetLayerFromSettings : MonoBehaviour
{
    [SerializeField]
    private LayerMask layerMask;

    private void Start()
    {
        int layerId = (int)Mathf.Log(layerMask.value, 2);
        // The index is handed to SetLayerRecursive on this GameObject.
        gameObject.SetLayerRecursive(layerId);
    }
}
