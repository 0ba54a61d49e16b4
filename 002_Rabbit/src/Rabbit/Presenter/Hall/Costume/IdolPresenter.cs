/*
 * Connects an idol model to a Spine avatar. Sound effect ids are played as they arrive, and
 * skeleton and motion changes are passed to the avatar animation. Non-zero effect ids load a
 * cached effect prefab and attach it under the effect root. When an animation completes, the model
 * returns to its standby motion, and clicks on the idol or the wear button are forwarded to the
 * model.
 */
namespace Rabbit.Presenter.Hall.Costume
{
	using Rabbit.Hall;
	using Helper.Hall;
	using Helper.Hall.Costume;
	using Model.Hall.Costume;
	using UniRx;
	using UnityEngine;

	public class IdolPresenter : MonoBehaviour
	{
		[SerializeField]
		private Transform _avatarEffectRoot;
		[SerializeField]
		private AvatarSpineAnimation _avatarSpineAnimation;

		private IdolEffector _idolEffector;

		private IIdolModel _idolModel;

		/// <summary>
		/// Init the specified idolModel.
		/// </summary>
		/// <param name="idolModel">Idol model.</param>
		public void Init(IIdolModel idolModel)
		{
			_idolModel = idolModel;
			idolModel.Se.Subscribe(e =>
			{
				AppMgrs.audio.PlaySe(e);
			}).AddTo(this);
			// SkipLatestValueOnSubscribe ignores the value already held at subscription, so only
			// later skeleton changes reach the avatar.
			idolModel.SkeletonDataAsset.SkipLatestValueOnSubscribe().Subscribe(e =>
			{
				if (_idolEffector != null)
				{
					// The running effect is stopped before the skeleton is swapped, because it was
					// initialized against the old skeleton animation.
					_idolEffector.Stop();
				}
				_avatarSpineAnimation.SetSkeletonDataAsset(e.Item1, e.Item2, e.Item3);
			}).AddTo(this);
			idolModel.Motion.SkipLatestValueOnSubscribe().Subscribe(e =>
			{
				_avatarSpineAnimation.SetAnimation(e.Item1, e.Item2);
			}).AddTo(this);
			// An effect id of 0 is filtered out and never triggers a load.
			idolModel.Effect.Where(e => e != 0).Subscribe(e =>
			{
				OnEffectChanged(e);
			}).AddTo(this);
			// Each completed avatar animation sends the model back to its standby motion.
			_avatarSpineAnimation.OnCompleted.Subscribe(e =>
			{
				_idolModel.SetStandbyMotion();
			}).AddTo(this);
		}

		/// <summary>
		/// Raises the effect changed event.
		/// </summary>
		/// <param name="effectResourceId">Effect resource identifier.</param>
		private void OnEffectChanged(int effectResourceId)
		{
			if (_idolEffector != null)
			{
				_idolEffector.Stop();
			}
			// The effect is delivered through a callback. If the result is null, no new effector
			// is attached and the old one stays stopped.
			AvatarCache.GetInstance().GetAvatarEffect<GameObject>(effectResourceId, obj =>
			{
				if (null != obj)
				{
					GameObject gameObject = Instantiate(obj) as GameObject;
					_idolEffector = gameObject.GetComponent<Helper.Hall.IdolEffector>();
					_idolEffector.transform.SetParent(_avatarEffectRoot, false);
					_idolEffector.transform.localPosition = Vector3.zero;
					_idolEffector.Init(_avatarSpineAnimation.SkeletonAnimation, false);
					// Draw depth is matched to the avatar mesh renderer's sorting order.
					_idolEffector.SetDepth(_avatarSpineAnimation.SkeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
					// Every transform under the effect is moved to this presenter's layer.
					foreach (Transform t in _idolEffector.GetComponentsInChildren<Transform>())
					{
						t.gameObject.layer = this.gameObject.layer;
					}
					_idolEffector.gameObject.layer = this.gameObject.layer;
				}
			});
		}

		/// <summary>
		/// Raises the click idol event.
		/// </summary>
		public void OnClickIdol()
		{
			_idolModel.SetRandomMotion();
		}

		/// <summary>
		/// Raises the click wear button event.
		/// </summary>
		public void OnClickWearButton()
		{
			_idolModel.Wear();
		}
	}
}
