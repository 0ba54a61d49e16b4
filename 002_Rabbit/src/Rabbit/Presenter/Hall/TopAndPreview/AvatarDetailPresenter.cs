/*
 * Binds an avatar detail model to a popup. Init subscribes to the model's visibility, detail kind
 * and horizontal position, and each subscription ends with this component through AddTo.
 * OnClickOut plays a cancel sound and asks the model to close. The position handler first moves
 * the popup to the given world X. If the popup would then run past the panel's right half, it
 * shifts the popup left in panel-local space and swaps in the matching background.
 */
using UniRx;
using UnityEngine;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class AvatarDetailPresenter : MonoBehaviour
	{
		#region Field
		[SerializeField]
		private GameObject _detail = null;

		[SerializeField]
		private GameObject _idolDetail = null;

		[SerializeField]
		private GameObject _normalDetail = null;

		[SerializeField]
		private Collider _collider = null;

		[SerializeField]
		private UIPanel _panel = null;

		[SerializeField]
		private GameObject _normalBackground = null;

		[SerializeField]
		private GameObject _backgroundForScreenOut = null;

		private AvatarDetailModel _avatarDetailModel = null;

		/// <summary>
		/// This one value is both the margin checked against the panel edge and the distance the
		/// popup is shifted left when it would overflow.
		/// </summary>
		[SerializeField]
		private float _offsetWidth = 100f;
		#endregion

		#region Method
		public void Init(AvatarDetailModel avatarDetailModel)
		{
			_avatarDetailModel = avatarDetailModel;

			_avatarDetailModel.Active.Subscribe(e =>
			{
				_detail.SetActive(e);
				// The collider follows the same flag, so it only takes input while the detail is
				// shown.
				_collider.enabled = e;
			}).AddTo(this);

			_avatarDetailModel.DetailType.Subscribe(e => 
			{
				// Any value other than IDOL or OTHER leaves both sub-views as they were.
				switch(e)
				{
				case DETAIL_TYPE.IDOL:
					{
						_idolDetail.SetActive(true);
						_normalDetail.SetActive(false);
					}
					break;

				case DETAIL_TYPE.OTHER:
					{
						_normalDetail.SetActive(true);
						_idolDetail.SetActive(false);
					}
					break;
				}
			}).AddTo(this);

			_avatarDetailModel.PositionX.Subscribe(e =>
			{
				var position = _detail.transform.position;
				position.x = e;
				_detail.transform.position = position;
				
				var localPosition = _detail.transform.localPosition;
				// Example: with panel width 800 and offset 100, a local X of 350 gives 450 > 400,
				// so X becomes 250 and the screen-out background is used. A local X of 250 stays
				// put.
				var screenOut = localPosition.x + _offsetWidth > _panel.width / 2f;

				if(screenOut)
				{
					localPosition.x = localPosition.x - _offsetWidth;
				}

				_detail.transform.localPosition = localPosition;

				_normalBackground.SetActive(!screenOut);
				_backgroundForScreenOut.SetActive(screenOut);

			}).AddTo(this);
		}

		public void OnClickOut()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
			_avatarDetailModel.Close();
		}
		#endregion
	}
}
