/*
 * Holds the shared state for moving a list of tracking objects: the direction, speed and offset
 * settings, the list of children, and a separate list of the objects still moving. Whether that
 * second list is empty alone decides IsMoving.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 上下移動などをする時のリストのオプションデータ
/// </summary>
public class MoveListOption
{
    public MoveState moveState;            //動く方向

    public readonly InstantiateFunc instantiateFune;//インスタンス化できる関数

    public List<TrackingObjectComponent> trackingObjChildren = new List<TrackingObjectComponent>();

    public List<TrackingObjectComponent> moving      = new List<TrackingObjectComponent>();    //移動中リスト

    public float delaytion;                 //ずらしたい量

    public float speed;                    //動くスピード

    public int moveIdx;                    //上下へ移動した回数

    public int moveNearCount = 1;          //動く量

    /// <summary>
    /// True while the moving list has at least one entry; an empty list means the move has
    /// finished.
    /// </summary>
    public bool IsMoving { get { return moving.Count != 0; } }

    public delegate void InstantiateFunc(GameObject parent, object info);

    public enum MoveState
    {
        WAIT = 0,   //待機状態

        UP = 1,   //上移動状態

        DOWN = 2,   //下移動状態

        RIGHT = 3,   //右移動状態

        LEFT = 4,   //左移動状態
    }
}
