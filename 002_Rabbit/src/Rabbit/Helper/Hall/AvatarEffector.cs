/*
 * Gathers the renderers, effect helper components and animators under a game object into
 * serialized arrays, then drives them in bulk: sorting-order offsets, horizontal flips, tweener
 * play and stop, animator triggers and shader reloads. Set, a context-menu action, has to run
 * first, because the other public methods iterate the arrays it fills. SetChildren then lets each
 * helper capture its own baseline. Init reloads shaders, stops the tweeners and sends the Off
 * trigger.
 */
using System.Linq;
using System;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class AvatarEffector : MonoBehaviour
    {
        [SerializeField] Renderer[]          _renderers;
        [SerializeField] EffectDepth[]       _effectDepths;
        [SerializeField] EffectFlip[]        _effectFlips;
        [SerializeField] EffectTweener[]     _effectTweeners;
        [SerializeField] EffectTweenAlpha[]  _effectTweenAlphas;
        [SerializeField] EffectParticle[]    _effectParticle;
        [SerializeField] Animator[]          _animators;

        [ContextMenu("Set")]
        public void Set()
        {
            // This runs before the scans so that EffectDepth components it adds are picked up into
            // _effectDepths below.
            AddEffectDepthComponent();

            // includeInactive also finds components on disabled children, so hidden parts are
            // still controlled later.
            _renderers = GetComponentsInChildren<Renderer>(includeInactive: true);

            _effectDepths = GetComponentsInChildren<EffectDepth>(includeInactive: true);
            _effectFlips = GetComponentsInChildren<EffectFlip>(includeInactive: true);
            _effectTweeners = GetComponentsInChildren<EffectTweener>(includeInactive: true);
            _effectTweenAlphas = GetComponentsInChildren<EffectTweenAlpha>(includeInactive: true);
            _effectParticle = GetComponentsInChildren<EffectParticle>(includeInactive: true);
            _animators = GetComponentsInChildren<Animator>(includeInactive: true);
        }

        [ContextMenu("SetChildren")]
        public void SetChildren()
        {
            // Each helper records its current state as its baseline. This needs Set to have filled
            // the arrays first.
            _effectDepths.Foreach(e => e.Set());
            _effectFlips.Foreach(e => e.Set());
            _effectTweeners.Foreach(e => e.Set());
            _effectTweenAlphas.Foreach(e => e.Set());
            _effectParticle.Foreach(e => e.Set());
        }

        /// <summary>
        /// depth is an offset added to each EffectDepth's recorded sorting order, not an absolute
        /// order.
        /// </summary>
        public void SetDepth(int depth) {
            
            foreach (var e in _effectDepths) {
                e.SetDepth(depth);
            }
        }

        public void SetFlip(bool flipX) {
            foreach (var e in _effectFlips) {
                e.SetFlipX(flipX);
            }
        }

        public void Init()
        {
            ResetShader();
            SetTweener(false);
            SetAnimator(false);
        }

        public void ResetShader()
        {
            foreach (var e in _renderers)
            {
                // Reading .material gives a per-renderer instance. Its shader is looked up again
                // by its own name and reassigned. Shader.Find returns null if no shader of that
                // name is available.
                var mat = e.material;
                mat.shader = Shader.Find(mat.shader.name);
            }
        }

        public void SetTweener(bool active)
        {
            foreach (var e in _effectTweeners)
            {
                if (active) e.Play();
                else e.Stop();
            }

            foreach (var e in _effectTweenAlphas)
            {
                if (active) e.Play();
                else e.Stop();
            }
        }

        public void SetAnimator(bool active)
        {
            foreach (var e in _animators)
            {
                // Sets a trigger named On or Off. An animator whose controller has no such
                // parameter does not react.
                if (active) e.SetTrigger("On");
                else e.SetTrigger("Off");
            }
        }

        void AddEffectDepthComponent()
        {
            // EffectDepth components are added automatically only on objects whose name begins
            // with AvatarEffect_, compared ordinally and case-sensitively.
            var checker = gameObject.name.StartsWith("AvatarEffect_", StringComparison.Ordinal);
            if (!checker) return;

            var targets = GetComponentsInChildren<Renderer>(true);

            foreach (var t in targets)
            {
                var effectDepth = t.gameObject.GetComponent<EffectDepth>();
                // Existing EffectDepth components are left alone, so their recorded depth is kept.
                // New ones record the renderer's current sorting order at once.
                if (effectDepth == null)
                {
                    effectDepth = t.gameObject.AddComponent<EffectDepth>();
                    effectDepth.Set();
                }
            }
        }
    }
}
