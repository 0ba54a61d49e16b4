/*
 * Drives the mail menu: the texts of the bulk accept and delete buttons and the tabs, the tab
 * highlight, the disabled-button shadows and the direction and position of the sort arrow, all
 * following an IMailMenuOutput. Init reads the static texts once and then subscribes to each
 * reactive value for this object's lifetime. The sort arrow root moves to a serialized position on
 * the expired tab and returns to its starting position on any other tab.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Mail
{
	public class MailMenuPresenter : MonoBehaviour
	{
		[SerializeField] private GameObject _objAccept;
		[SerializeField] private GameObject _objDelete;
		[SerializeField] private GameObject _objAcceptShadow;
		[SerializeField] private GameObject _objDeleteShadow;
		[SerializeField] private UILabel _lblAllAccept;
		[SerializeField] private UILabel _lblAllDelete;
		[SerializeField] private UILabel _lblTabUnread;
		[SerializeField] private UILabel _lblTabRead;
		[SerializeField] private UILabel _lblTabExpired;
		[SerializeField] private UISprite _selectUnreadTabSprite;
		[SerializeField] private UISprite _selectReadTabSprite;
		[SerializeField] private UISprite _selectExpiredTabSprite;
		
		[SerializeField] private GameObject _objExpiredTab;
		[SerializeField] private Transform _sortingArrow;
		[SerializeField] private Transform _sortArrowRoot;
		
		[SerializeField] private Vector3 _expiredPosition;
		/// <summary>
		/// ASC is a half turn about the Z axis and DESC is no rotation, so ascending order shows
		/// the arrow flipped.
		/// </summary>
		readonly Quaternion ASC = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		readonly Quaternion DESC = Quaternion.Euler(Vector3.zero);

		private IMailMenuOutput _output;
		
		private Vector3 _initPosition;

		public void Init(IMailMenuOutput output)
		{
			_lblAllAccept.text = output.AllAccept;
			_lblAllDelete.text = output.AllDelete;
			_lblTabUnread.text = output.TabUnread;
			_lblTabRead.text = output.TabRead;
			_lblTabExpired.text = output.TabExpired;
			_output = output;

			// The starting position is stored before the TabType subscription, which restores it
			// on any tab that is not the expired tab.
			_initPosition = _sortArrowRoot.localPosition;
			
			_output.HasExpired.Subscribe(_objExpiredTab.SetActive).AddTo(this);
			
			// The shadow is the inverse of the permission: it is shown when reading all is not
			// allowed, and deleting all works the same way.
			_output.CanReadAll.Subscribe(e => _objAcceptShadow.SetActive(!e)).AddTo(this);
			_output.CanDeleteAll.Subscribe(e => _objDeleteShadow.SetActive(!e)).AddTo(this);

			_output.ReadAllButtonActive.Subscribe(_objAccept.SetActive).AddTo(this);
			_output.DeleteAllButtonActive.Subscribe(_objDelete.SetActive).AddTo(this);
			_output.TabType.Subscribe(e => {
				// Only the selected tab's sprite is opaque, for example READ gives alphas 0, 1 and
				// 0.
				_selectUnreadTabSprite.alpha = e == TAB_TYPE.UNREAD ? 1f : 0f;
				_selectReadTabSprite.alpha = e == TAB_TYPE.READ ? 1f : 0f;
				_selectExpiredTabSprite.alpha = e == TAB_TYPE.EXPIERD ? 1f : 0f;

				if (e == TAB_TYPE.EXPIERD) {
					_sortArrowRoot.localPosition = _expiredPosition;
				} else {
					_sortArrowRoot.localPosition = _initPosition;
				}
			}).AddTo(this);
			_output.IsDesc.Subscribe(e => _sortingArrow.localRotation = e ? DESC : ASC).AddTo(this);

            // These subscriptions carry no handler, so they only start the streams, and any
            // effects come from the output's pipelines.
            _output.OnReadAllAsObservable().Subscribe().AddTo(this);
            _output.OnDeleteAllAsObservable().Subscribe().AddTo(this);
			_output.OnSelectReadAsObservable().Subscribe().AddTo(this);
			_output.OnSelectUnreadAsObservable().Subscribe().AddTo(this);
			_output.OnSelectDeletedAsObservable().Subscribe().AddTo(this);
			_output.OnSortAsObservable().Subscribe().AddTo(this);
			_output.OnDeleteOpenAsObservable().Subscribe().AddTo(this);
		}
	}
}
