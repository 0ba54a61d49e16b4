/*
 * Holds two versions of the avatar item animator interface. NullAvatarItemAnimator ignores every
 * call. AvatarItemAnimator adjusts a costume's UITexture and its child particle systems:
 * anchoring, restoring shaders, sorting order, horizontal flip, particle size and emission. Most
 * calls affect every particle system under the object; the flip and size calls affect only the
 * listed particle entries.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Presenter.Hall
{
    /// <summary>
    /// Lets callers treat items without an animator the same way, with no null checks.
    /// </summary>
    public class NullAvatarItemAnimator : IAvatarItemAnimator
    {
        public void SetAnhor(UIWidget widget) { }
        public void ResetShader() { }
        public void SetSortingOrder(int order) { }
        public void SetTextureFlipX(bool flip) { }
        public void SetParticleFlipX(bool flip) { }
        public void SetParticleScale(float rootScale) { }
        public void SetActiveSystem(bool active) { }
    }

    public class AvatarItemAnimator : MonoBehaviour, IAvatarItemAnimator
    {
        /// <summary>
        /// Each entry pairs a particle object with its local position when not flipped and when
        /// flipped.
        /// </summary>
        [System.Serializable]
        class Particle
        {
            [SerializeField]
            private GameObject _particleObject;
            [SerializeField]
            private Vector2 _position;
            [SerializeField]
            private Vector2 _flipedPosition;

            public GameObject ParticleObject { get { return _particleObject; } }
            public Vector2 Position { get { return _position; } }
            public Vector2 FlipedPosition { get { return _flipedPosition; } }
        }

        [SerializeField]
        private UITexture _texture;

        public UITexture Texture
        {
            get
            {
                return _texture;
            }
        }

        [SerializeField]
        private List<Particle> _particles;

        public void SetAnhor(UIWidget widget)
        {
            // Items without a texture skip anchoring.
            if (_texture == null)
                return;

            _texture.SetAnchor(widget.transform);
        }

        /// <summary>
        /// シェーダを復旧する
        /// アセットバンドルから生成されたオブジェクトのシェーダがおかしくなる対応
        /// </summary>
        public void ResetShader()
        {
            // Looks up each shader by its own name and assigns the result back. Because it works
            // on sharedMaterial, every object using that material is affected.
            foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                var material = particle.GetComponent<Renderer>().sharedMaterial;
                material.shader = Shader.Find(material.shader.name);
            }
        }

        /// <summary>
        /// Collected on the first SetSortingOrder call; renderers added after that are not
        /// included.
        /// </summary>
        private Renderer[] renderers;

        public void SetSortingOrder(int order)
        {
            if (renderers == null)
                renderers = GetComponentsInChildren<Renderer>(true);

            renderers.Foreach(e => { e.sortingOrder = order; });
        }

        public void SetTextureFlipX(bool flip)
        {
            if (_texture == null)
                return;

            // false gives Flip.Nothing and true gives Flip.Horizontally.
            if (!flip)
            {
                _texture.flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                _texture.flip = UIBasicSprite.Flip.Horizontally;
            }
        }

        public void SetParticleFlipX(bool flip)
        {
            if (_particles == null)
                return;

            if (!flip)
            {
                for (int i = 0; i < _particles.Count; i++)
                {
                    var particle = _particles[i];
                    Vector3 particleObjLocalScale = particle.ParticleObject.transform.localScale;
                    // x is negated only when its sign is wrong, so repeated calls with the same
                    // flag do not flip back and forth. For example, x = -1.5 with flip false
                    // becomes 1.5, and 1.5 stays 1.5.
                    if (particleObjLocalScale.x < 0)
                    {
                        particle.ParticleObject.transform.localScale = new Vector3(_particles[i].ParticleObject.transform.localScale.x * -1, _particles[i].ParticleObject.transform.localScale.y, _particles[i].ParticleObject.transform.localScale.z);
                    }

                    // The Vector2 position becomes a local position with z set to 0.
                    particle.ParticleObject.transform.localPosition = particle.Position;
                }
            }
            else
            {
                for (int i = 0; i < _particles.Count; i++)
                {
                    var particle = _particles[i];
                    Vector3 particleObjLocalScale = particle.ParticleObject.transform.localScale;
                    if (particleObjLocalScale.x > 0)
                    {
                        particle.ParticleObject.transform.localScale = new Vector3(_particles[i].ParticleObject.transform.localScale.x * -1, _particles[i].ParticleObject.transform.localScale.y, _particles[i].ParticleObject.transform.localScale.z);
                    }

                    particle.ParticleObject.transform.localPosition = particle.FlipedPosition;
                }
            }
        }

        public void SetParticleScale(float rootScale)
        {
            // The size multiplies on every call, so two calls with 2 make the particles four times
            // their start size. Each ParticleObject must have a ParticleSystem.
            for (int i = 0; i < _particles.Count; i++)
            {
                var particle = _particles[i];
                var ps = particle.ParticleObject.GetComponent<ParticleSystem>();
                ps.startSize = ps.startSize * rootScale;
            }
        }

        public void SetActiveSystem(bool active)
        {
            // Turning on enables emission and plays each system and its children. Turning off only
            // disables emission, so particles already alive finish their life.
            if (active)
            {
                foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
                {
                    var em = particle.emission;
                    em.enabled = true;
                    particle.Play(true);
                }
            }
            else
            {
                foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
                {
                    var em = particle.emission;
                    em.enabled = false;
                }
            }
        }
    }
}
