/*
 * Turns a UITweener on or off and, each time, puts the transform back to a serialized starting
 * pose. Any of position, rotation or scale marked as ignored is skipped. Set only caches the
 * tweener, while the pose comes from the inspector-filled InitTransform. Play and Stop return
 * early when _ignore is set or no tweener was found.
 */
using System;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class EffectTweener : MonoBehaviour
    {
        [SerializeField] bool _ignore;

        /// <summary>
        /// Serializable so its values show and save in the inspector. Its Vector2 fields hold only
        /// X and Y.
        /// </summary>
        [Serializable]
        class InitTransform
        {
            [SerializeField] bool _ignoreLocalPosition = false;
            [SerializeField] bool _ignoreLocalEulerAngles = false;
            [SerializeField] bool _ignoreLocalScale = false;

            [SerializeField] Vector2 _localPosition = Vector2.zero;
            [SerializeField] Vector2 _localEulerAngles = Vector2.zero;
            [SerializeField] Vector2 _localScale = Vector2.one;


            public bool IgnoreLocalPosition { get { return _ignoreLocalPosition; } }
            public bool IgnoreLocalEulerAngles { get { return _ignoreLocalEulerAngles; } }
            public bool IgnoreLocalScale { get { return _ignoreLocalScale; } }

            public Vector2 LocalPosition { get { return _localPosition; } }
            public Vector2 LocalEulerAngles { get { return _localEulerAngles; } }
            public Vector2 LocalScale { get { return _localScale; } }
        }

        [SerializeField] InitTransform initTransform;


        [SerializeField] UITweener _uITweener;

        [ContextMenu("Set")]
        public void Set()
        {
            _uITweener = GetComponent<UITweener>();
        }

        [ContextMenu("Play")]
        public void Play()
        {
            if (_ignore || _uITweener == null) return;

            _uITweener.enabled = true;
            Init();
        }

        [ContextMenu("Stop")]
        public void Stop()
        {
            if (_ignore || _uITweener == null) return;

            _uITweener.enabled = false;
            Init();
        }

        void Init()
        {
            // Assigning a Vector2 to a Vector3 sets Z to 0, so a restored local position or Euler
            // rotation always has Z zeroed.
            if (!initTransform.IgnoreLocalPosition)
                transform.localPosition = initTransform.LocalPosition;

            if (!initTransform.IgnoreLocalEulerAngles)
                transform.localEulerAngles = initTransform.LocalEulerAngles;

            if (!initTransform.IgnoreLocalScale)
            {
                //HallArtificalLightからのエフェクトのみLocalScale.zをいじってるみたい。それ用の処理
                if (transform.localScale.z <= 1)
                {
                    // With Z scale at 1 or less, assigning the Vector2 makes Z 0. Above 1, only X
                    // and Y are restored and Z is kept, so (3, 3, 2) with a stored (1, 1) becomes
                    // (1, 1, 2).
                    transform.localScale = initTransform.LocalScale;
                }
                else
                {
                    var v3 = transform.localScale;
                    v3.x = initTransform.LocalScale.x;
                    v3.y = initTransform.LocalScale.y;
                    transform.localScale = v3;
                }
            }
        }

    }
}
