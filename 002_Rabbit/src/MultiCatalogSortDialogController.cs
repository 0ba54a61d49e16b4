/*
 * Sort dialog whose only change from SortDialogController is the multi-catalog prefab path.
 */
using UnityEngine;

public class MultiCatalogSortDialogController : SortDialogController
{
    public override string Path { get { return "Prefabs/Dialog/SortFilter/MultiCatalogSortDialog"; } }
}
