/*
 * Moves this object with DOTween from one configured entry's start point to its end point and
 * fades every effect sprite to clear during the move. It then plays that entry's particle and
 * material effects and fades its sprite back in. Run returns one shared subject, which emits the
 * entry's index after a further hold of particleInterval seconds.
 */
using System;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rabbit.Event;
using UniRx;
using UnityEngine;

public class ParticleMover : MonoBehaviour
{
    [Serializable]
    public class Trans
    {
        public Transform Before;
        public Transform After;
        public ParticleSystem EffectParticle;
        public SpriteRenderer EffectSprite;
        public EffectMaterial EffectMat;

        public Trans(Transform before, Transform after, ParticleSystem effectParticle, SpriteRenderer effectSprite)
        {
            Before = before;
            After = after;
            EffectParticle = effectParticle;
            EffectSprite = effectSprite;
        }
    }

    [SerializeField] private Trans[] _transforms;
    [SerializeField] private GameObject _trail;

    private Sequence sequence;

    private Vector3 before;
    private Vector3 after;

    /// <summary>
    /// One subject serves all runs, so a subscriber receives every index emitted, not only the one
    /// from its own call.
    /// </summary>
    private readonly Subject<int> onComplete = new Subject<int>();

    public IObservable<int> Run(int i, float particleInterval = 2.2f)
    {
        // An out-of-range index skips the animation and emits on the next frame, so the caller can
        // subscribe to the returned subject first.
        if (i >= _transforms.Length || 0 > i)
        {
            Observable.NextFrame().Subscribe(_ => onComplete.OnNext(i)).AddTo(this);
            return onComplete;
        }

        before = _transforms[i].Before.localPosition;
        after = _transforms[i].After.localPosition;

        // Starting a run kills the previous sequence, so that run's OnComplete never fires.
        if (sequence != null)
            sequence.Kill();

        sequence = DOTween.Sequence().SetAutoKill()
            .OnStart(() =>
            {
                // Each run resets the position and stops every entry's particle and material
                // before the movement starts.
                transform.localPosition = before;
                _trail.SetActive(true);

                _transforms.Foreach(x =>
                {
                    if (x.EffectParticle != null)
                        x.EffectParticle.Stop();
                    if (x.EffectMat != null)
                        x.EffectMat.Stop();
                });
            })
            .Append(gameObject.transform.DOLocalMove(after, 0.8f).SetEase(Ease.InOutCubic));

        foreach (var t in _transforms)
        {
            if (t.EffectSprite != null)
            {
                sequence.Join(t.EffectSprite.DOColor(Color.clear, 0.8f));
            }
        }

        sequence.AppendCallback(() =>
        {
            if (_transforms[i].EffectParticle == null)
            {
                return;
            }
            var emission = _transforms[i].EffectParticle.emission;
            emission.enabled = true;
            _transforms[i].EffectParticle.Play();

            if (_transforms[i].EffectMat != null)
                _transforms[i].EffectMat.Play();
        });

        if (_transforms[i].EffectSprite != null)
        {
            // Join puts the fade-in at the callback's time after the move. With the default
            // interval, the whole sequence takes 0.8 + 0.8 + 2.2 = 3.8 seconds, or 3.0 seconds
            // without a sprite.
            sequence.Join(_transforms[i].EffectSprite.DOColor(Color.white, 0.8f));
        }

        sequence.AppendInterval(particleInterval)
            .OnComplete(() =>
            {
                _trail.SetActive(false);
                onComplete.OnNext(i);
            });
        
        return onComplete;
    }
}
