/*
 * Turns trigger entries by objects tagged "StageItem" into a 2D offset vector and publishes it
 * through OnTriggerEnterAsObservable. When Unity calls OnTriggerEnter, the handler halves the wall
 * collider's size in its parent's local space. It then picks a quadrant by comparing the other
 * object's position with the wall's bounds centre, and emits that half-size with signs set by the
 * quadrant.
 */
using System;
using UnityEngine;
using UniRx;

namespace Rabbit.Helper.Hall
{
    /// <summary>
    /// コライダー衝突を検知するヘルパー
    /// </summary>
    public class CollisionDetector : MonoBehaviour
    {
        /// <summary> 自身のコライダー(壁) </summary>
        [SerializeField]
        private Collider _selfCollider = default(Collider);

        /// <summary>
        /// オブジェクト方向
        /// </summary>
        [Flags]
        private enum DIRECTION
        {
            /// <summary>
            /// TOP_LEFT, BOTTOM_RIGHT and BOTTOM_LEFT carry the same values as TOP, RIGHT and NONE,
            /// so combining the two flags can only give 0 to 3, and the switch's four cases cover
            /// every result.
            /// </summary>
            NONE = 0,
            TOP = 1,
            RIGHT = 2,
            TOP_RIGHT = 3,
            TOP_LEFT = 1,
            BOTTOM_RIGHT = 2,
            BOTTOM_LEFT = 0
        }

        /// <summary> trigger enter Subject </summary>
        public IObservable<Vector2> OnTriggerEnterAsObservable { get { return _onTriggerEnter; } }
        private Subject<Vector2> _onTriggerEnter = new Subject<Vector2>();

        /// <summary>
        /// 衝突対象
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            //衝突要素がステージアイテムの場合のみ処理する
            if (other.tag == "StageItem")
            {
                //反射ベクトル
                var reflectionVec = Vector2.zero;

                // コライダーの半分のサイズを取得(X, Y ともに)
                var columnSize2D = (Vector2)(_selfCollider.transform.parent.InverseTransformVector(_selfCollider.bounds.size) / 2.0f);

                {
                    DIRECTION dir = DIRECTION.NONE;

                    if (other.transform.position.x < _selfCollider.bounds.center.x)
                    {
                        dir |= DIRECTION.RIGHT;
                    }

                    if (other.transform.position.y < _selfCollider.bounds.center.y)
                    {
                        dir |= DIRECTION.TOP;
                    }

                    // Example: an object left of the centre and above it sets only RIGHT, so with
                    // a half-size of (2, 1) the emitted vector is (+2, -1).
                    switch (dir)
                    {
                        // 右上
                        case DIRECTION.TOP_RIGHT:
                            reflectionVec.x += columnSize2D.x;
                            reflectionVec.y += columnSize2D.y;
                            break;
                        // 左上
                        case DIRECTION.TOP:
                            reflectionVec.x -= columnSize2D.x;
                            reflectionVec.y += columnSize2D.y;
                            break;
                        // 右下
                        case DIRECTION.RIGHT:
                            reflectionVec.x += columnSize2D.x;
                            reflectionVec.y -= columnSize2D.y;
                            break;
                        // 左下
                        case DIRECTION.NONE:
                            reflectionVec.x -= columnSize2D.x;
                            reflectionVec.y -= columnSize2D.y;
                            break;
                    }

                    // Fires once per qualifying entry, and subscribers receive only the vector.
                    _onTriggerEnter.OnNext(reflectionVec);
                }
            }
        }
    }
}
