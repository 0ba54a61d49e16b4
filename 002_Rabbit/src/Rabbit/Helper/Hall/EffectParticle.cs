/*
 * Wraps one ParticleSystem, cached by Set. It switches emission, renderer visibility and
 * play-on-awake, reports the system's duration and clears live particles. With _ignore set,
 * emission and renderer switching are skipped, while duration, clearing and play-on-awake still
 * act.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class EffectParticle : MonoBehaviour
    {
        [SerializeField] ParticleSystem _ps;

        [SerializeField] [Header("パーティクルの制御を無視")] bool _ignore;
        public bool Ignore { get { return _ignore; } }

        [ContextMenu("Set")]
        public void Set()
        {
            _ps = GetComponent<ParticleSystem>();
        }

        public void SetActiveSystem(bool active)
        {
            if (_ignore) return;

            // The emission module is a struct handle, and setting enabled on it changes the
            // particle system directly.
            var emission = _ps.emission;
            if (active)
            {
                SetParticleRenderer(true);
                emission.enabled = true;
                _ps.Play(withChildren: true);
            }
            else
            {
                // Only new emission stops here. Existing particles live out their lifetime and the
                // system keeps playing.
                emission.enabled = false;
            }
        }

        public void SetParticleRenderer(bool active)
        {
            if (_ignore) return;

            _ps.GetComponent<Renderer>().enabled = active;
        }

        public float GetDuration()
        {
            return _ps.duration;
        }

        public void Clear()
        {
            _ps.Clear();
            _ps.Stop();
        }

        public void ClearParticle()
        {
            _ps.Clear();
        }

        public void SetPlayOnAwake(bool active)
        {
            var main = _ps.main;
            main.playOnAwake = active;
        }
    }
}
