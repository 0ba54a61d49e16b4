/*
 * Tracks which idol is current in the top-screen list and which icon transform sits at the center.
 * It works with IdolModel: activating an icon calls ChangeChara, which deactivates the previously
 * current idol before storing the new one.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Model.RabbitNote.Top
{
	public class IdolListModel:IIdolListModel
	{
		/// <summary>
		/// 現在選択しているアイドル
		/// </summary>
		private ReactiveProperty<IIdolModel> _currentIdolModel;
		/// <summary>
		/// 前進後退に使用するアイコン
		/// </summary>
		private ReactiveProperty<Transform> _centerIcon;

		public IdolListModel()
		{
			_currentIdolModel = new ReactiveProperty<IIdolModel>();
			_centerIcon = new ReactiveProperty<Transform>();
		}	

		public ReactiveProperty<IIdolModel> CurrentIdolModel { get { return _currentIdolModel; } }
		public ReactiveProperty<Transform> CenterIcon { get { return _centerIcon; } }

		public void ChangeChara(IIdolModel idolModel)
		{
			//初回でなければ
			if (_currentIdolModel.Value != null) {
				// Choosing an idol with the same profile id as the current one changes nothing and
				// fires no update.
				if (_currentIdolModel.Value.GetMstCharaProfile().charaProfileId.Equals(idolModel.GetMstCharaProfile().charaProfileId)) {
					return;
				}
				// ActivateIcon(false) does not call back into ChangeChara, so this deactivation
				// cannot loop.
				_currentIdolModel.Value.ActivateIcon (false);
			}
			
			_currentIdolModel.Value = idolModel;
		}

		/// <summary>
		/// 中心のアイコンを設定します
		/// </summary>
		public void Scroll(Transform tr)
		{
			_centerIcon.Value = tr;
		}

		/// <summary>
		/// 現在のキャラクタを取得します
		/// </summary>
		/// <returns>The character.</returns>
		public int CurrentCharaProfileId()
		{
			// This assumes ChangeChara has already set a current idol.
			return _currentIdolModel.Value.GetMstCharaProfile().charaProfileId;
		}
	}
}
