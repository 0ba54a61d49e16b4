/*
 * Builds four tracking objects from one prefab in Awake and records them in a private move option.
 */
using UnityEngine;

/// <summary>
/// 選曲とxi選曲のリストの管理
/// </summary>
public class TrackingListComponent : PrefabBehaviour
{

    private MoveListOption listMoveingOpt = new MoveListOption();       //リストに渡す、上下に少しずらすデータ

    private string prefabSelectMusic = "Prefabs/Common/TrackingObject";        //選曲のプレハブパス

    public override void Awake()
    {
        base.Awake();

        this.InstanceObject();
    }

    //インスタンス化する
    private void InstanceObject()
    {
        for(int i = 0; i < 4; i++)  //4つ作る
        {
            TrackingObjectComponent trackingListPrefab = Load<TrackingObjectComponent>(this.prefabSelectMusic, this.gameObject.transform, string.Format("{0}", i));

            // Each child gets its index after ViewWillApper and is added in loop order, so its
            // position in trackingObjChildren matches idx.
            trackingListPrefab.ViewWillApper(null);

            trackingListPrefab.idx = i;

            this.listMoveingOpt.trackingObjChildren.Add(trackingListPrefab);
        }
    }
}
