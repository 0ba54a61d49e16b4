/*
 * Plays or stops the listed particle systems, including their children, whenever it changes
 * whether any target is active; this is polled every frame. isPlayOnAwake also sets playOnAwake on
 * each system it plays.
 */
using System.Linq;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Rabbit.Utils
{
    public class ParticlePlayByActiveState : MonoBehaviour
    {
        [SerializeField] private GameObject[] targets;
        [SerializeField] private bool inverse;

        [SerializeField] private ParticleSystem[] particles;
        [SerializeField] private bool isPlayOnAwake;

        private void Awake()
        {
            this.UpdateAsObservable()
                .ObserveEveryValueChanged(_ => targets.Any(e => e.activeSelf))
                .Subscribe(active =>
                {
                    // With inverse false, no active target stops the particles and any active
                    // target plays them; inverse true swaps the two.
                    if ((active && inverse) || (!active && !inverse))
                    {
                        particles.Foreach(m => m.Stop(true));
                    }
                    else
                    {
                        particles.Foreach(m =>
                        {
                            m.Play(true);

                            if (isPlayOnAwake)
                            {
                                var main = m.main;
                                main.playOnAwake = true;
                            }
                        });
                    }
                })
                .AddTo(this);
        }
    }
}
