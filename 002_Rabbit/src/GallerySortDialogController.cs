/*
 * Sort dialog whose only change from SortDialogController is the gallery prefab path.
 */
using UnityEngine;

public class GallerySortDialogController : SortDialogController
{
    public override string Path { get { return "Prefabs/Dialog/SortFilter/GallerySortDialog"; } }
}
