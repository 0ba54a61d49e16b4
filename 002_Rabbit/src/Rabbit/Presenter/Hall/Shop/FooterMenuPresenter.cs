/*
 * Drives the shop footer. It mirrors the model's sort category and sort direction into a label and
 * an arrow, builds one banner per path the model returns, and shows only the banner at the model's
 * current index. Init must run first: Update only ticks the model's banner timer once a model is
 * stored, and the click handlers call into the model without a check. Clicks play a sound effect
 * and ask the model to change its sort state, and the subscriptions made in Init carry that change
 * back to the label and arrow.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class FooterMenuPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private UILabel _sortButtonLabel;
        [SerializeField] private Transform _trArrow;
        [SerializeField] private Transform _bannerRoot;
        #endregion

        #region プライベート
        private FooterMenuModel _footerMenuModel;
        /// <summary>昇順のスケール</summary>
        private readonly Vector3 _ascScale = new Vector3(-1.0f, 1.0f, 1.0f);
        /// <summary>降順のスケール</summary>
        private readonly Vector3 _descScale = new Vector3(1.0f, 1.0f, 1.0f);
        /// <summary>アバター見本のバナーリスト</summary>
        private List<AvatarSampleBannerPresenter> _bannerList = new List<AvatarSampleBannerPresenter>(); 
        #endregion
        
        
        private void Update()
        {
            // Polled every frame; the null check keeps the timer untouched until Init has supplied
            // a model.
            if (_footerMenuModel != null)
            {
                _footerMenuModel.CheckBannerTimer();
            }
        }

        /// <summary>
        /// 初期化
        /// <param name="footerMenuModel">フッターメニュー</param>
        /// </summary>
        public void Init(FooterMenuModel footerMenuModel)
        {
            _footerMenuModel = footerMenuModel;

            _footerMenuModel.SortCategory
                .Subscribe(e =>
                {
                    // Any category value other than the three listed leaves the label text as it
                    // was.
                    switch ((SORT_SHOP)e)
                    {
                        case SORT_SHOP.OPEN_DATE:
                            _sortButtonLabel.text = HallConfing.SHOP_SORT_NAME[SORT_SHOP.OPEN_DATE];
                            break;
                        case SORT_SHOP.PRICE:
                            _sortButtonLabel.text = HallConfing.SHOP_SORT_NAME[SORT_SHOP.PRICE];
                            break;
                        case SORT_SHOP.RARE:
                            _sortButtonLabel.text = HallConfing.SHOP_SORT_NAME[SORT_SHOP.RARE];
                            break;
                    }
                }).AddTo(this);

            _footerMenuModel.SortOrder
                .Subscribe(e =>
                {
                    // Ascending picks the mirrored scale (-1, 1, 1); every other order picks the
                    // unmirrored one (1, 1, 1).
                    _trArrow.localScale = ((SORT_ORDER)e == SORT_ORDER.ASC) ? this._ascScale : this._descScale;
                }).AddTo(this);
            
            _footerMenuModel.GetBannerPathList().Foreach(e =>
            {
                // Each path gets its own copy of the preloaded banner prefab, initialised with
                // that path. The copy is parented without keeping its world position, so it takes
                // the banner root's layout.
                AvatarSampleBannerPresenter presenter = GameObject.Instantiate<AvatarSampleBannerPresenter>(UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.HALL.SHOP_AVATAR_SAMPLE_BANNER).GetComponent<AvatarSampleBannerPresenter>());
                presenter.Init(e);
                presenter.transform.SetParent(this._bannerRoot, false);
                this._bannerList.Add(presenter);
            });
            
            // バナー追加時の変更
            if (this._bannerList.Count > 0)
            {
                // On each index change every banner is hidden first, then the one at idx is shown,
                // so one stays visible. With three banners and idx 2, banners 0 and 1 end hidden
                // and banner 2 shown.
                _footerMenuModel.BannerIndex
                    .Subscribe(idx =>
                    {
                        this._bannerList.Foreach(e => { e.gameObject.SetActive(false); });
                        this._bannerList[idx].gameObject.SetActive(true);
                    }).AddTo(this);

                // Started after the subscription exists, so index changes made by the timer are
                // already observed.
                this._footerMenuModel.StartBannerTimer();
            }
            else
            {
                // With no banners the whole banner root is hidden and the timer is never started.
                this._bannerRoot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ソートボタンクリック
        /// </summary>
        public void OnClickSortButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _footerMenuModel.SwitchSort();
        }

        /// <summary>
        /// 昇順ボタンをクリック
        /// </summary>
        public void OnClickSortOrder()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _footerMenuModel.SwitchSortOrder();
        }


        /// <summary>
        /// アバター見本
        /// </summary>
        public void OnAvatarSample()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

            // アバター見本画面開く
            DialogManager.Show<HallSampleSetDialogController>();
        }
    }
}
