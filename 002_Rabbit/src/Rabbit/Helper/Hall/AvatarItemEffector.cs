/*
 * Implements IAvatarItemEffector on top of a sibling AvatarEffector. Depth, flip, tweener,
 * animator and shader calls are forwarded to it, while particle control walks the EffectParticle
 * children directly. Play and Stop switch particle emission, tweeners and animator triggers
 * together, and Clear empties live particles. GetMaxDuration reports how long the longest effect
 * part runs. Set fills the serialized references the forwarded calls rely on.
 */
using System.Linq;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    /// <summary>
    /// RequireComponent makes sure the AvatarEffector that Set looks up is on the same object.
    /// </summary>
    [RequireComponent(typeof(AvatarEffector))]
    public class AvatarItemEffector : MonoBehaviour, IAvatarItemEffector
    {
        [SerializeField] AvatarEffector _avatarEffector;
        [SerializeField] EffectParticle[] _effectParticle;

        [ContextMenu("Set")]
        public void Set()
        {
            _avatarEffector = GetComponent<AvatarEffector>();
            _effectParticle = GetComponentsInChildren<EffectParticle>(includeInactive: true);

            // EffectParticle methods act on the ParticleSystem that their own Set caches, so this
            // runs that step for every child.
            _effectParticle.Foreach(e => e.Set());
        }

        [ContextMenu("Play")]
        public void Play()
        {
            SetActiveSystem(true);
            SetTweener(true);
            SetAnimator(true);
        }

        [ContextMenu("Stop")]
        public void Stop()
        {
            // Emission is only switched off, so particles already emitted live out their lifetime
            // unless Clear is called.
            SetActiveSystem(false);
            SetTweener(false);
            SetAnimator(false);
        }

        [ContextMenu("Clear")]
        public void Clear()
        {
            ClearParticle();
        }

        public void ResetShader()
        {
            _avatarEffector.ResetShader();
        }

        public void SetDepth(int depth)
        {
            _avatarEffector.SetDepth(depth);
        }

        public void SetFlip(bool flipX)
        {
            _avatarEffector.SetFlip(flipX);
        }

        public void SetTweener(bool active)
        {
            _avatarEffector.SetTweener(active);
        }

        public void SetAnimator(bool active)
        {
            _avatarEffector.SetAnimator(active);
        }

        void SetActiveSystem(bool active)
        {
            // Unlike the forwarded calls, this scans the children on every call instead of using
            // the cached _effectParticle array, so children added after Set are included.
            var particles = GetComponentsInChildren<EffectParticle>(true);
            foreach (var e in particles)
            {
                e.SetActiveSystem(active);
            }
        }

        void SetParticleRenderer(bool active)
        {
            var particles = GetComponentsInChildren<EffectParticle>(true);
            foreach (var e in particles)
            {
                e.SetParticleRenderer(active);
            }
        }

        /// <summary>
        /// Returns the longest particle system duration or animation clip length under this object,
        /// in seconds, or 0 if there are neither. For example, particles of 2 and 3 seconds and a
        /// 2.5 second clip give 3.
        /// </summary>
        public float GetMaxDuration()
        {
            float f = 0f;

            var particles = GetComponentsInChildren<EffectParticle>(true);
            foreach (var e in particles)
            {
                f = Mathf.Max(f, e.GetDuration());
            }

            var animators = GetComponentsInChildren<Animator>(true);
            foreach (var anim in animators)
            {
                f = Mathf.Max(f,
                          anim.runtimeAnimatorController.animationClips
                          .Max(e => e.length));
            }

            return f;
        }

        public void ClearParticle()
        {
            var particles = GetComponentsInChildren<EffectParticle>(true);
            foreach (var e in particles)
            {
                e.ClearParticle();
            }
        }
    }
}
