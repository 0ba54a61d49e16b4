/*
 * Starts or stops a set of particle systems together. Play turns emission on before playing each
 * system; Stop turns emission off, then stops and clears each one so no particles stay on screen.
 */
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    public class AssetBundleGachaTopEffect : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem[] particles;

        public void Play()
        {
            foreach (var particle in this.particles)
            {
                var emission = particle.emission;
                emission.enabled = true;
                particle.Play();
            }
        }

        public void Stop()
        {
            foreach (var particle in this.particles)
            {
                var emission = particle.emission;
                emission.enabled = false;
                particle.Stop();
                particle.Clear();
            }
        }
    }
}
