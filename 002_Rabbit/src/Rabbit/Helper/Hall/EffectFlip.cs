/*
 * Mirrors an object horizontally. Set records its local scale and X position, and SetFlipX then
 * switches between that position and its negation while forcing scale X to -1 or 1. With _ignore
 * set, SetFlipX returns without changing anything.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class EffectFlip : MonoBehaviour
    {
        [SerializeField] [Header("ローカルスケール")] Vector3 _localScale;
        [SerializeField] [Header("ポジションX")] float _positionX;
        [SerializeField] [Header("フリップ時のポジションX")] float _flipedPositionX;

        [SerializeField] [Header("Flipの影響を受けて反転するか")] bool _ignore;

        public bool Ignore { get { return _ignore; } }

        [ContextMenu("Set")]
        public void Set()
        {
            _localScale = transform.localScale;
            _positionX = transform.localPosition.x;
            _flipedPositionX = -transform.localPosition.x;
        }

        public void SetFlipX(bool isFlip)
        {
            if (_ignore) return;

            var v3 = transform.localPosition;
            var scale = _localScale;

            if (isFlip)
            {
                v3.x = _flipedPositionX;
                // Scale X becomes exactly -1 or 1 rather than the recorded value with its sign
                // changed, so a recorded X scale of 2 turns into -1.
                scale.x = -1f;
                _localScale.x = -1f;
            }
            else
            {
                v3.x = _positionX;
                scale.x = 1f;
                _localScale.x = 1f;
            }

            transform.localScale = scale;
            transform.localPosition = v3;
        }
    }
}
