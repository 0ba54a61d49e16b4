/*
 * Mirrors an effect model in the scene. An avatar added to the model's Avatars dictionary is
 * loaded through AvatarCache and instantiated under _effectRoot, and a removed one is found by
 * name and destroyed. Only the most recently loaded instance is kept in _avatarItemEffector, and
 * the Active, OneShot, OnStop and OnClear streams all act on that one. A one-shot play stops
 * itself after the effector's longest duration and reports the end back to the model.
 */
using UniRx;
using UnityEngine;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall;
using Rabbit.Hall;


namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class EffectPresenter : MonoBehaviour
    {
        [SerializeField]
        private Transform _effectRoot;

        private EffectModel _effectModel;
        /// <summary>
        /// Effector of the latest loaded avatar; null until a load finishes and again after a
        /// removal.
        /// </summary>
        private AvatarItemEffector _avatarItemEffector;
      
        /// <summary>
        /// Holds the pending one-shot timer so a newer one-shot can cancel it.
        /// </summary>
        private readonly CompositeDisposable _compositDisposable = new CompositeDisposable();

        public void Init(EffectModel effectModel)
        {
            _effectModel = effectModel;

            _effectModel.Avatars
                .ObserveAdd()
                .Subscribe(e => OnAdd(e.Key, e.Value))
                .AddTo(this);

            _effectModel.Avatars
                .ObserveRemove()
                .Subscribe(e => OnRemove(e.Key))
                .AddTo(this);

            _effectModel.Active
                .Subscribe(OnActiveChanged)
                .AddTo(this);

            _effectModel.OneShot
                .Subscribe(_ => PlayOneShot())
                .AddTo(this);

            _effectModel.OnStop
                .Subscribe(_ => Stop())
                .AddTo(this);

            _effectModel.OnClear
                .Where(_ => _avatarItemEffector != null)
                .Subscribe(_ => _avatarItemEffector.ClearParticle())
                .AddTo(this);
        }

        private void OnAdd(int avatarItemId, CategoryData categoryData)
        {
            System.Action<GameObject> del = (prefab) =>
            {
                // The load completes through a callback, so the avatar may already have left the
                // model; in that case nothing is created.
                if (!_effectModel.Avatars.ContainsKey(avatarItemId))
                {
                    return;
                }
                var avatarInstance = GameObject.Instantiate<GameObject>(prefab);
                avatarInstance.transform.SetParent(_effectRoot, false);
                // Naming the instance by its ID is what lets OnRemove find it again.
                avatarInstance.transform.name = avatarItemId.ToString();

                _avatarItemEffector = avatarInstance.GetComponent<AvatarItemEffector>();
                _avatarItemEffector.ResetShader();

                // A pending PlayEffect request is consumed here and leaves the new effect running;
                // otherwise the effect starts stopped.
                if (_effectModel.PlayEffect == true)
                {
                    _effectModel.PlayEffect = false;
                }
                else
                {
                    _avatarItemEffector.Stop();
                }
            };

            AvatarCache.GetInstance().GetAvatar<GameObject>(avatarItemId, del);
        }

        private void OnRemove(int avatarItemId)
        {
            var avatarObj = _effectRoot.Find(avatarItemId.ToString());
            if (avatarObj == null)
            {
                return;
            }
            _avatarItemEffector = null;
            GameObject.Destroy(avatarObj.gameObject);
        }

        private void OnActiveChanged(bool active)
        {
            if (_avatarItemEffector == null)
            {
                return;
            }
            if (active == true)
            {
                _avatarItemEffector.Play();
            }
            else {
                _avatarItemEffector.Stop();
            }
        }

        #region Method    
        
        /// <summary>
        /// ワンショット演出再生
        /// </summary>
        private void PlayOneShot() 
        {
            if (_avatarItemEffector == null)
            {
                return;
            }

            _avatarItemEffector.Play();

            // Disposes any earlier timer so only the latest one-shot can stop the effect and call
            // EndEffect.
            _compositDisposable.Clear();

            // タイマー処理はavatarに依存することになります。
            Observable.Timer(System.TimeSpan.FromSeconds(_avatarItemEffector.GetMaxDuration()))
                .First()
                .Subscribe(_ =>
                {
                    // The avatar may be removed while the timer runs, so the effector is checked
                    // again; EndEffect is reported either way.
                    if (_avatarItemEffector != null)
                    {
                        _avatarItemEffector.Stop();
                    }
                    _effectModel.EndEffect();
                })
                .AddTo(_compositDisposable, gameObject);
        }

        private void Stop() 
        {
            if (_avatarItemEffector == null)
            {
                return;
            }

            _avatarItemEffector.Stop();
        }
        #endregion
    }
}
