/*
 * Builds mail list entries from prefabs. Create instantiates one mail object, wires its controller
 * and presenter into a new MailContentUseCase, and initialises it for the tab. It then publishes
 * the object's transform on OnCreateAsObservable so subscribers can place it. When the mail
 * carries items, CreateItem lays them out three per row root and publishes each root on
 * OnCreateItemAsObservable.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Mail {
    public class MailFactory : MonoBehaviour, IMailFactory, IMailObjectFactory {
        [SerializeField]
        private GameObject _mailPrefab;
        [SerializeField]
        private GameObject _itemRootPrefab;
        [SerializeField]
        private GameObject _itemPrefab;
        private readonly Subject<Transform> _createSubject = new Subject<Transform>();
        private readonly Subject<Transform> _createItemSubject = new Subject<Transform>();

        public IObservable<Transform> OnCreateAsObservable() {
            return _createSubject;
        }

        public IObservable<Transform> OnCreateItemAsObservable() {
            return _createItemSubject;
        }

		public MailContentUseCase Create(
			MailData mailData,
			MailGuardUseCase guardUseCase,
			TAB_TYPE tabType,
			AppData mstMailData) {
            var mailContent = Instantiate(_mailPrefab);
            var controller = mailContent.GetComponent<MailContentController>();
            // True only for a non-empty item payload with four or more entries, which is exactly
            // when CreateItem makes more than one root.
            bool isEnableItemReady = !string.IsNullOrEmpty((string)mailData.ItemData)
                                     && mailData.ItemData.Count >= 4;
			var presenter = mailContent.GetComponent<MailContentPresenter>();
			var mailContentUseCase = new MailContentUseCase(
				controller,
				mailData, guardUseCase, 
				presenter.CenterOnChild, 
				isEnableItemReady,
				mstMailData);
			// Init and UpdateDeadline run before the presenter gets the use case. The create event
			// fires before any item roots are published.
			mailContentUseCase.Init(tabType);
			mailContentUseCase.UpdateDeadline();
			presenter.Init(mailContentUseCase, this);
			mailContent.SetActive(true);
			mailContent.name = mailData.MailUniqueId;
			_createSubject.OnNext(mailContent.transform);

			if (!string.IsNullOrEmpty((string)mailData.ItemData)) {
                CreateItem(mailData.ItemData);
            }

			return mailContentUseCase;
		}

        /// <summary>
        /// Roots are named by index, and each holds up to three items under its first child. With
        /// seven items, roots "0", "1" and "2" get three, three and one. A root is published when
        /// the fourth and the seventh item start a new one, and the last root is published after
        /// the loop. An empty list still publishes the single empty root "0".
        /// </summary>
        private void CreateItem(AppData itemData) {
            int count = 0;
			// アイテムを入れる箱を用意する。
			var itemRoot = Instantiate(_itemRootPrefab).transform;
            itemRoot.name = count.ToString();
            // アイテムの数だけ処理
            foreach (AppData iteminfo in itemData) {

                // ボックスの上限数を超えた場合、次のボックスを用意する。
                if (count != 0 && count % 3 == 0) {
                    _createItemSubject.OnNext(itemRoot);
					itemRoot = Instantiate(_itemRootPrefab).transform;
					itemRoot.name = (count / 3).ToString();
				}
				count++;
                // 一つ分のアイテム情報
                ItemApiData item = new ItemApiData(iteminfo);
                var itemTransform = Instantiate(_itemPrefab).transform;
                // false keeps the item's local position, rotation and scale relative to the new
                // parent.
                itemTransform.SetParent(itemRoot.GetChild(0), false);
                var itemDataView = itemTransform.GetComponent<ItemInfoDataView>();
                itemDataView.SetItemLabel(item);
                itemDataView.SetItemQuanitity(APP_DEFINE.DROP_TYPE.NONE, item.itemQuantity);
                itemDataView.ViewWillApper();
            }
            // バッグの中に収まり切ってないアイテムを入れる。
            _createItemSubject.OnNext(itemRoot);
        }
	}
}
