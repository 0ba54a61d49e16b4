/*
 * Collects the renderers, UI tweeners and effect particle systems under this object into
 * serialized arrays. The collection runs from editor context menus. At runtime the arrays are read
 * directly, so SetMemberVariables must have filled them beforehand. Awake reassigns each
 * renderer's shader by looking it up again by name. GetMaxDuration reports the longest tween or
 * particle duration as the length of the entrance animation. Init starts or stops an
 * AvatarItemEffector on this object whenever the motion stream emits.
 */
using Rabbit.Helper.Hall;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
	/// <summary>
	/// アバター装飾物のpresenter.
	/// </summary>
	public class AvatarPresenter : MonoBehaviour
	{
        /// <summary>
        /// レンダラー
        /// </summary>
        [SerializeField]
        private Renderer[] _renderers = null;

        /// <summary>
        /// 必要なTween.
        /// </summary>
        [SerializeField]
        private UITweener[] _tweeners = null;
        /// <summary>
        /// ParticleSystem.
        /// </summary>
        [SerializeField]
        private ParticleSystem[] _particleSystems = null;

        /// <summary>
        /// viewの取得.
        /// </summary>
        [ContextMenu("SetMemberVariables")]
        public void SetMemberVariables()
        {
            SetRenderers();
            SetTweeners();
            SetParticleSystems();
        }


        /// <summary>
        /// rendererの取得.
        /// </summary>
        [ContextMenu("SetRenderer")]
        private void SetRenderers()
        {
            // Passing true also collects renderers on inactive children, so parts hidden when this
            // runs are still included.
            _renderers = GetComponentsInChildren<Renderer>(true);
        }

        /// <summary>
        /// TweenComponentの取得.
        /// </summary>
        [ContextMenu("SetUITweeners")]
        private void SetTweeners()
        {
            _tweeners = GetComponentsInChildren<UITweener>(true);
        }

        /// <summary>
        /// ParticleSystemの取得.
        /// </summary>
        [ContextMenu("SetParticleSystems")]
        private void SetParticleSystems()
        {
            // Only EffectParticle components whose Ignore flag is false are kept, and for each one
            // the ParticleSystem on the same GameObject is stored.
            _particleSystems = GetComponentsInChildren<EffectParticle>(true).Where(e => !e.Ignore).Select(e => e.gameObject.GetComponent<ParticleSystem>()).ToArray();
        }

        /// <summary>
        /// 開始時.
        /// </summary>
        private void Awake()
        {
            //シェーダーが変なので正しいシェーダーを設定
            _renderers.Foreach(e => 
            {
                // Reading Renderer.material gives this renderer its own material instance, and the
                // shader found under the same name is assigned to it.
                e.material.shader = Shader.Find(e.material.shader.name);
            });
        }

        /// <summary>
		/// 登場アニメ終了までの時間を取得.
		/// </summary>
        public float GetMaxDuration()
        {
            // Starts at zero, so with no tweeners and no particle systems the result is 0.
            float duration = 0.0f;

            // Keeps a running maximum rather than a sum: tweens of 0.5 and 1.2 and a particle
            // duration of 0.8 give 1.2.
            _tweeners.Foreach(e => { duration = ( e.duration > duration ) ? e.duration : duration; });
            _particleSystems.Foreach(e => { duration = ( e.main.duration > duration ) ? e.main.duration : duration; });

            return duration;
        }

        /// <summary>
        /// 初期化処理.
        /// </summary>
        /// <param name="avatarOutput">IAvatarOutputのinterface.</param>
        public void Init(IAvatarOutput avatarOutput)
        {
            //アバターItemの効果音.
            avatarOutput
                .Motion
                .Subscribe(e =>
                {
                    // The effector is looked up on every emission rather than cached, and the
                    // value is ignored if this object has none; AddTo ends the subscription with
                    // this component.
                    var avatarEffector = GetComponent<AvatarItemEffector>();

                    if (avatarEffector != null)
                    {
                        // True plays the effector, false stops it.
                        if (e)
                        {
                            avatarEffector.Play();
                        }
                        else
                        {
                            avatarEffector.Stop();
                        }
                    }
                })
                .AddTo(this);
        }
    }
}
