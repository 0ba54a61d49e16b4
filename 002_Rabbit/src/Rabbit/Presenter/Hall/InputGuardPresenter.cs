/*
 * Mirrors the model's Guard stream onto a collider's enabled flag, skipping values equal to the
 * current state so the collider is written only on a change.
 */
namespace Rabbit.Presenter.Hall
{
	using UniRx;
	using UnityEngine;

	public class InputGuardPresenter : MonoBehaviour
	{
		[SerializeField]
		Collider _collider;

		Rabbit.Model.Hall.IInputGuardModel _inputGuardModel;

		public void Init(Rabbit.Model.Hall.IInputGuardModel inputGuardModel)
		{
			this._inputGuardModel = inputGuardModel;
			this._inputGuardModel.Guard.Where(b => b != this._collider.enabled).Subscribe(b => this._collider.enabled = b).AddTo(this);
		}
	}
}
