/*
 * Pooled object that counts as expired as soon as its Animation component is no longer playing.
 */
using UnityEngine;

public class GarnotiaPoolableGameObjectWithAnimation : OtoPoolableGameObject
{
    protected Animation _animation;

    public GarnotiaPoolableGameObjectWithAnimation()
    {
    }

    public override void Awake()
    {
        base.Awake();
        // The Animation is cached once here because _isExpired reads it on every check.
        _animation = GetComponent<Animation>();
    }

    protected override bool _isExpired
    {
        get
        {
            return !_animation.isPlaying;
        }
    }
}
