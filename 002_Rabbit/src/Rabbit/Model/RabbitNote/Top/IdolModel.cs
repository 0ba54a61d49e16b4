/*
 * Models one idol icon in the top-screen list: whether it is shown, active or on the right edge,
 * and its image path. Initialize copies the constructor flags into observable properties and
 * builds the icon path from the profile id. Activating the icon reports to the shared
 * IIdolListModel, which deactivates the previous idol. Scroll forwards the centered transform to
 * the same list model.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Model.RabbitNote.Top
{
	public class IdolModel : IIdolModel
	{
		/// <summary>
		/// アイコンが見えるかどうか
		/// </summary>
		private ReactiveProperty<bool> _isDisplay;
		/// <summary>
		/// アクティブ
		/// </summary>
		private ReactiveProperty<bool> _isActive;
		/// <summary>
		/// リソースパス
		/// </summary>
		private ReactiveProperty<string> _resourcePath;
		/// <summary>
		/// 右端かどうか
		/// </summary>
		private ReactiveProperty<bool> _isRight;


		/// <summary>
		/// マスターキャラクターデータ
		/// </summary>
		private MstCharaProfileData mstCharaProfile;
		/// <summary>
		/// 右端かどうか
		/// </summary>
		private bool isRight;
		/// <summary>
		/// アイコンが見えるかどうか
		/// </summary>
		private bool isDisplay;

		/// <summary>
		/// アイドルリストモデル
		/// </summary>
		private IIdolListModel idolListModel;

		public IdolModel(IIdolListModel idolListModel, MstCharaProfileData mstCharaProfile, bool isDisplay, bool isRight)
		{
			_isDisplay = new ReactiveProperty<bool>();
			_isActive = new ReactiveProperty<bool>();
			_resourcePath = new ReactiveProperty<string>();
			_isRight = new ReactiveProperty<bool>();

			this.idolListModel = idolListModel;
			this.mstCharaProfile = mstCharaProfile;
			this.isDisplay = isDisplay;
			this.isRight = isRight;
		}

		public ReactiveProperty<bool> IsDisplay { get { return _isDisplay; } }
		public ReactiveProperty<bool> IsActive { get { return _isActive; } }
		public ReactiveProperty<string> ResourcePath { get { return _resourcePath; } }
		public ReactiveProperty<bool> IsRight { get { return _isRight; } }
		
		/// <summary>
		/// 初期化処理を行います
		/// </summary>
		public void Initialize()
		{
			// Every icon starts inactive. Activation comes only later through ActivateIcon.
			_isDisplay.Value = isDisplay;
			_isActive.Value = false;
			_isRight.Value = isRight;

			//キャラ画像
            var path = string.Format(
                            APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_IDOL_ICON],
                            mstCharaProfile.charaProfileId
                        );

			_resourcePath.Value = path;
		}

		/// <summary>
		/// Activeプロパティを更新します
		/// </summary>
		public void ActivateIcon(bool isActive)
		{
			//同じだったら
			if (_isActive.Value.Equals(isActive)) { return; }

			// Repeated calls with the same value return before this point, so subscribers are not
			// notified again.
			_isActive.Value = isActive;

			// Only activation notifies the list. Deactivation is issued by the list itself, so it
			// does not call back.
			if (isActive)
			{
				idolListModel.ChangeChara(this);
			}
		}

		/// <summary>
		/// 中心のアイコンを設定します
		/// </summary>
		public void Scroll(Transform tr)
		{
			idolListModel.Scroll(tr);
		}

		/// <summary>
		/// キャラクター情報を取得します
		/// </summary>
		/// <returns>キャラクター情報</returns>
		public MstCharaProfileData GetMstCharaProfile()
		{
			return mstCharaProfile;
		}
	}
}
