/*
 * Shows one mail's detail page by binding labels, shadows, arrows and the lock icon to the
 * reactive values of an IMailContentOutput. Init must run before anything is shown, because it
 * stores the output and factory and makes every subscription. Items from the factory are placed
 * under the grid as they arrive, and the arrow streams then center the scroll view on a grid child
 * by index. All subscriptions end when this component's game object is destroyed.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Mail
{
	/// <summary>
	/// お知らせの詳細ページの表示を管理する。
	/// </summary>
	public class MailContentPresenter : MonoBehaviour
	{
		[SerializeField] private GameObject _objShadowDeadline;
		[SerializeField] private GameObject _objShadowRead;
		[SerializeField] private GameObject _objLeftArrow;
		[SerializeField] private GameObject _objRightArrow;
		[SerializeField] private GameObject _objLockButton;
		[SerializeField] private UILabel _lblSendUserName;
		[SerializeField] private UILabel _lblMailTitle;
		[SerializeField] private UILabel _lblDeadline;
		[SerializeField] private UISprite _lockIcon;
		[SerializeField] private UIGrid _grid;
		[SerializeField] private UIScrollView _scrollView;
		[SerializeField] private UICenterOnChild _centerOnChild;
		[SerializeField] private UITweener _uiTweener;
		public UICenterOnChild CenterOnChild { get { return _centerOnChild; } }
		private IMailContentOutput _output;
		private IMailObjectFactory _factory;
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="output">出力インターフェース</param>
		/// <param name="factory">お知らせのメッセージのファクトリー</param>
		public void Init(IMailContentOutput output, IMailObjectFactory factory)
		{
			_output = output;
			_factory = factory;
			// CanScrollItem is read once here, so a later change in the output does not turn
			// scrolling on or off.
			_scrollView.enabled = _output.CanScrollItem;
			_lblSendUserName.text = output.SendUserName;
			_output.MailTitle.Subscribe(e => _lblMailTitle.text = e).AddTo(this);
			_output.Deadline.Subscribe(e => _lblDeadline.text = e).AddTo(this);
			_output.IsRead.Subscribe(_objShadowRead.SetActive).AddTo(this);
			// When the mail is expired, the shadow is shown and the lock button is hidden, so one
			// value drives both objects in opposite ways.
			_output.IsExpired.Subscribe(e => { _objShadowDeadline.SetActive(e); _objLockButton.SetActive(!e); }).AddTo(this);
			_output.IsLock.Subscribe(e => _lockIcon.spriteName = e ? "lock_on" : "lock_off").AddTo(this);
			_output.LeftArrowActive.Subscribe(_objLeftArrow.SetActive).AddTo(this);
			_output.RightArrowActive.Subscribe(_objRightArrow.SetActive).AddTo(this);
			// Each new item is parented under the grid without keeping its world position, and
			// then the grid and scroll are laid out again, so layout happens once per created
			// item.
			_factory.OnCreateItemAsObservable().Subscribe(e => {
				e.SetParent(_grid.transform, false);
				_grid.Reposition();
				_scrollView.ResetPosition();
			}).AddTo(this);
			// The stream emits a child index, for example 2 centers the third grid child.
			_output.OnLeftArrowAsObservable().Subscribe(e => _centerOnChild.CenterOn(_grid.GetChild(e))).AddTo(this);
			_output.OnRightArrowAsObservable().Subscribe(e => _centerOnChild.CenterOn(_grid.GetChild(e))).AddTo(this);
		}
		
		private void OnEnable()
		{
			// NGUI's Play(false) runs the tween in reverse, and OnEnable runs this each time the
			// object becomes active.
			_uiTweener.Play(false);
		}
	}
}
