/*
 * Turns a UITweener on or off and, each time, resets the alpha of the SpriteRenderer, or failing
 * that the UITexture, to the TweenAlpha end value recorded by Set. Set has to run before Play or
 * Stop. Both return early when _ignore is set or no tweener was found.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class EffectTweenAlpha : MonoBehaviour
    {
        [SerializeField] bool _ignore;

        [SerializeField] UITweener _uITweener;
        /// <summary>
        /// Looked up on every access rather than cached, and Init uses it only when no
        /// SpriteRenderer was recorded.
        /// </summary>
        UITexture _uITexture { get { return GetComponent<UITexture>(); } }
        [SerializeField] SpriteRenderer _spRenderer;

        [SerializeField] TweenAlpha _tweenAlpha;
        [SerializeField] float _defaultAlpha;

        [ContextMenu("Set")]
        public void Set()
        {
            _uITweener = GetComponent<UITweener>();

            _spRenderer = GetComponent<SpriteRenderer>();
            _tweenAlpha = GetComponent<TweenAlpha>();
            // The tween's to value becomes the alpha that Init restores, so Set needs a TweenAlpha
            // on the same object.
            _defaultAlpha = _tweenAlpha.to;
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
            if (_spRenderer != null)
            {
                var color = _spRenderer.color;
                color.a = _defaultAlpha;
                _spRenderer.color = color;
            }
            else if (_uITexture != null)
            {
                var color = _uITexture.color;
                color.a = _defaultAlpha;
                _uITexture.color = color;
            }
        }
    }
}
