/*
 * Turns a box collider on and off to follow the output's IsGuard stream, and stops following it
 * when this object is destroyed.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
	/// <summary>
	/// 背景を覆うオブジェクトを管理する。
	/// </summary>
	public class MailGuardPresenter : MonoBehaviour
	{
		[SerializeField] private BoxCollider _boxCollider;
		private IMailGuardOutput _output;
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="output">出力インターフェース</param>
		public void Init(IMailGuardOutput output)
		{
			_output = output;
			_output.IsGuard.Subscribe(e => _boxCollider.enabled = e).AddTo(this);
		}
	}
}
