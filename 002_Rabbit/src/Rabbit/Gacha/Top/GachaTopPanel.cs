/*
 * Gacha top screen. It lets the player pick a gacha group, shows that group's details and draw
 * buttons, and sends a button press through a confirm or shortage dialog to the gacha page.
 * ViewActionPrep hooks the button handlers and waits for the repository's top response before
 * calling ViewPreped. ViewActionInstantiate fills the group list and the banner list from the same
 * open groups, and calls ViewInstantiated once the probability card pool has preloaded. Either
 * list's selection goes through OnSelectGachaGroup, which stores the selection and starts a fade.
 * OnEndFadeOutAnimation then redraws the content from selectedGachaGroup. Handlers hooked in prep
 * are unhooked in ViewActionWillDisappear.
 */
using System;
using System.Linq;
using Rabbit.Gacha;
using UniRx;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    public class GachaTopPanel : PanelController
    {
        [SerializeField]
        GachaGroupListDataView gachaGroupListDataView;

        [SerializeField]
        GachaButtonListDataView gachaButtonListDataView;

        [SerializeField]
        ButtonComponent pickUpButton;

        [SerializeField]
        GameImageView pickUpButtonTextImage;

        [SerializeField]
        ButtonComponent paymentServiceActButton;

        [SerializeField]
        ButtonComponent gachaLogButton;

        [SerializeField]
        ButtonComponent gachaProbabilityButton;

        [SerializeField]
        UILabel description;

        [SerializeField]
        GameObject endDateTimeObject;

        [SerializeField]
        UILabel endDateTime;

        [SerializeField]
        GachaGroupBannerListDataView gachaGroupBannerListDataView;

        [SerializeField]
        Animator pickUpButtonAnimator;

        [SerializeField]
        Animator uiAnimator;

        [SerializeField]
        GameObject iconObject;

        [SerializeField]
        GameImageView icon;

        [SerializeField]
        GameImageView extra;

        [SerializeField]
        GameImageView logo;

        [SerializeField]
        Transform effectRoot;

        [SerializeField]
        GachaCardProbabilityPool cardProbabilityPool;

        /// <summary>
        /// Group indexes passed to the repository are positions in GetOpenGachaGroups, the same
        /// sequence loaded into both list views.
        /// </summary>
        readonly IGachaTopRepository repository = new GachaTopRepository();

        /// <summary>
        /// -1 means nothing is selected yet, so the first selection of any index, including 0, is
        /// not skipped.
        /// </summary>
        int selectedGachaGroupIndex = -1;

        /// <summary>
        /// Read by OnEndFadeOutAnimation and by the probability and pick-up dialogs; it is null
        /// until the first selection.
        /// </summary>
        MstGachaGroupData selectedGachaGroup;

        protected override void ViewActionPrep()
        {
            #region ガチャ関連の前準備処理
            // The loader stays up through the top request; the error path and PreDownload hide it.
            AppMgrs.access.ShowLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            // Each of these handlers is removed in ViewActionWillDisappear, so every prep and
            // disappear pair adds and removes one subscription.
            gachaButtonListDataView.GachaButtonAction += ShowGachaCheckDialog;
            gachaButtonListDataView.ScoutButtonAction += TransitionToScoutPage;

            // The buttons are set up and ViewPreped is called only after the top response
            // succeeds.
            repository.GetGachaTopResponse().Subscribe(_ =>
            {
                paymentServiceActButton.BtnInit(new BtnOption(MST_MESSAGE.USER_TERM.ASCT_2, APP_DEFINE.SE_ID.DONE, ShowPaymentServiceActDialog), ButtonComponent.Trigger.OnClick);
                gachaLogButton.BtnInit(new BtnOption(MST_MESSAGE.GACHA.GACHA_HISTORY, APP_DEFINE.SE_ID.DONE, ShowGachaLogDialog), ButtonComponent.Trigger.OnClick);
                gachaProbabilityButton.BtnInit(new BtnOption(MST_MESSAGE.GACHA.GACHA_PROB, APP_DEFINE.SE_ID.DONE, ShowGachaProbabilityDialog), ButtonComponent.Trigger.OnClick);
                pickUpButton.BtnInit(ShowPickUpDialog, ButtonComponent.Trigger.OnClick);

                ViewPreped();
            }, exception =>
            {
                AppMgrs.access.HideLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
                // API failures go to the standard error view; any other exception is rethrown as
                // app error FE31101.
                var apiException = exception as AccessException;
                if (apiException != null)
                {
                    ApiErrorViewApper(apiException.Access);
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE31101);
                }
            });
            #endregion
        }

        /// <summary>
        /// ダウンロードのみを行う、ページに正規ルートではない場合呼ばれる。
        /// </summary>
        public override void PreDownload()
        {
            // Registers the gacha resources with PreDownloader before the base download runs, then
            // hides the loader.
            repository.AddGachaResource(PreDownloader);
            base.PreDownload();
            AppMgrs.access.HideLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }

        protected override void ViewActionInstantiate()
        {
            #region ヘッダー
            // Replaces the header with the gacha header and shows the user's sp as its currency.
            var header = AppMgrs.scene.headerCtrl.LoadUserParamView(PREFAB_PATH.PARTS.GACHA.GACHA_TOP_HEADER) as GachaTopHeaderDataView;
            header.SetCurrency(Cache.user.param.sp);
            header.UpdateAnchors();
            #endregion

            // Both list views get this same sequence, so an index from one is valid in the other.
            var gachaGroups = repository.GetOpenGachaGroups();

            gachaGroupListDataView.Init();
            gachaGroupListDataView.LoadGachaGroupDataView(gachaGroups);

            gachaGroupBannerListDataView.LoadGachaGroupBannerDataView(gachaGroups);

            pickUpButtonTextImage.LoadImageTypeImage();

            // Two-way sync: a list selection updates state and then selects the matching banner,
            // and a banner selection updates state and then selects the list entry. AddTo ties
            // both subscriptions to this component.
            gachaGroupListDataView.OnSelectGachaGroup()
                .Do(OnSelectGachaGroup)
                .Subscribe(gachaGroupBannerListDataView.SelectBanner)
                .AddTo(this);
            gachaGroupBannerListDataView.OnSelectGachaGroupBanner()
                .Do(OnSelectGachaGroup)
                .Subscribe(gachaGroupListDataView.SelectGachaGroup)
                .AddTo(this);

            // ViewInstantiated waits until the probability card pool preload completes.
            cardProbabilityPool.PreloadAsync(300, 10).Subscribe(_ =>
            {
                ViewInstantiated();
            }).AddTo(this);
        }

        protected override void ViewActionWillApper()
        {
            // The initial scroll is set only while despleyed is false; later appearances keep the
            // current position.
            if (!despleyed)
            {
                var opt = panelDispOpt as GachaTopDisplayOption;
                var gachaId = opt.GachaId;
                // A negative index means the requested GachaId is not among the open groups. The
                // open group with the largest viewPriority is used instead: priorities [3, 9, 5]
                // give index 1.
                var index = repository.FindIndex(gachaId);
                if (index < 0)
                {
                    index = repository.GetOpenGachaGroups()
                        .Select((mstGachaGroup, tmp) => new { GachaGroup = mstGachaGroup, Index = tmp })
                        .FindMax(e => e.GachaGroup.viewPriority)
                        .Index;
                }
                gachaGroupListDataView.SetScroll(index);
            }

            ViewDidApper();
        }

        protected override void ViewActionWillDisappear()
        {
            gachaButtonListDataView.GachaButtonAction -= ShowGachaCheckDialog;
            gachaButtonListDataView.ScoutButtonAction -= TransitionToScoutPage;
            base.ViewActionWillDisappear();
        }

        public override void ViewActionWillTransition()
        {
            // カードプールにアタッチされているコンポーネントを破棄
            cardProbabilityPool.Finalize();
        }

        void OnSelectGachaGroup(int index)
        {
            // Re-selecting the current index returns early, with no fade and no animator change.
            if (index == selectedGachaGroupIndex) return;

            selectedGachaGroupIndex = index;
            selectedGachaGroup = repository.GetOpenGachaGroupByIndex(index);

            // Content is not redrawn here; OnEndFadeOutAnimation does that. The pick-up button
            // scales only when the group has view characters.
            uiAnimator.SetTrigger("Fade");
            pickUpButtonAnimator.SetBool("Scale", selectedGachaGroup.viewCharaIds.Any());
        }

        /// <summary>
        /// 切り替え用アニメーションコールバック
        /// </summary>
        public void OnEndFadeOutAnimation()
        {
            // A negative iconType hides the icon; otherwise iconType selects the icon image.
            if (selectedGachaGroup.iconType < 0)
            {
                iconObject.SafeActive(false);
            }
            else
            {
                iconObject.SafeActive(true);
                icon.LoadImage(selectedGachaGroup.iconType);
            }
            endDateTimeObject.SafeActive(selectedGachaGroup.endDateTimeDisplayFlg);
            description.SetLabel(selectedGachaGroup.description);
            extra.LoadImage(selectedGachaGroup.gachaGroupId);
            logo.LoadImage(selectedGachaGroup.gachaGroupId);

            // The probability button is hidden for scout and friend groups.
            gachaProbabilityButton.gameObject.SafeActive(
                selectedGachaGroup.status != APP_DEFINE.GACHA.GACHA_STATUS.SCOUT &&
                selectedGachaGroup.status != APP_DEFINE.GACHA.GACHA_STATUS.FRIEND);

            switch (selectedGachaGroup.status)
            {
                // Scout groups take the end date from the open scout and switch the buttons to
                // scout mode.
                case APP_DEFINE.GACHA.GACHA_STATUS.SCOUT:
                    {
                        var mstScout = repository.GetOpenScout(selectedGachaGroup.gachaGroupId);
                        endDateTime.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT,
                            mstScout.endDate.ConvertFromLanguage().ToString(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT_TEXT)));
                        gachaButtonListDataView.SwitchScout();
                    }
                    break;
                case APP_DEFINE.GACHA.GACHA_STATUS.EVENT:
                    {
                        // Event and default groups show the end date of the first entry in their
                        // list. The list must not be empty, because First throws on an empty
                        // sequence.
                        var eventGachaList = repository.GetOpenEventGacha(selectedGachaGroupIndex);
                        endDateTime.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT,
                            eventGachaList.First().Item2.endDate.ConvertFromLanguage().ToString(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT_TEXT)));
                        gachaButtonListDataView.SwitchEventGachaButtons(eventGachaList);
                    }
                    break;
                default:
                    {
                        var gachaList = repository.GetOpenGacha(selectedGachaGroupIndex);
                        endDateTime.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT,
                            gachaList.First().Item2.endDate.ConvertFromLanguage().ToString(MST_MESSAGE.GACHA.GACHA_END_DATE_FORMAT_TEXT)));
                        // Normal gacha buttons also receive the user's gachaPt.
                        gachaButtonListDataView.SwitchGachaButtons(gachaList, Cache.user.param.gachaPt);
                    }
                    break;
            }

            // エフェクト関連処理
            repository.StopEffect();
            // The running effect is stopped first. A new one plays only when viewEffectType is 0
            // or more, and OnCreateEffect parents it under effectRoot.
            if (selectedGachaGroup.viewEffectType >= 0)
            {
                repository.PlayEffect(selectedGachaGroup.viewEffectType, OnCreateEffect);
            }
        }

        /// <summary>
        /// 演出物生成時処理
        /// </summary>
        void OnCreateEffect(AssetBundleGachaTopEffect effect)
        {
            // Passing false keeps the effect's local position, rotation and scale as its values
            // under effectRoot.
            effect.transform.SetParent(effectRoot, false);
        }

        void ShowGachaCheckDialog(int gachaId, bool multiple, bool sale)
        {
            // Presses are ignored while the group list is centering, and when CheckOverCharaCount
            // returns true.
            if (gachaGroupListDataView.IsCentering()) return;

            if (Cache.user.CheckOverCharaCount()) return;

            var mstGacha = repository.GetGachaData(gachaId);

            // A positive shortfall shows the shortage dialog for that gacha type instead of any
            // confirmation.
            var shortCoin = repository.GetShortCoin(gachaId, multiple);
            if (shortCoin > 0)
            {
                ShowGachaShortCoinDialog(mstGacha.baseGachaData.gachaType, shortCoin);
                return;
            }

            var coin = 0;
            var count = 0;
            // coin and count are filled per type and used only in dialog text; the draw itself
            // gets gacha data and multiple.
            switch (mstGacha.baseGachaData.gachaType)
            {
                case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
                case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
                    if (multiple)
                    {
                        // sale picks multipleSaleCoin or firstSaleCoin. For example, a single draw
                        // without sale uses coin with a count of 1.
                        coin = sale ? mstGacha.baseGachaData.multipleSaleCoin : mstGacha.baseGachaData.multipleCoin;
                        count = mstGacha.baseGachaData.multipleCount;
                    }
                    else
                    {
                        coin = sale ? mstGacha.baseGachaData.firstSaleCoin : mstGacha.baseGachaData.coin;
                        count = 1;
                    }

                    var isOnlyPaidCoin = mstGacha.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN;

                    // A price of 0 or less gets a two-button warning that shows the count instead
                    // of the paid confirm dialog.
                    if (coin <= 0)
                    {
                        DialogManager.Show<ButtonStandardDialogController>()
                            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                            .SetMessage(string.Format(MST_MESSAGE.GACHA.FREE_GACHA_WARNING_FORMAT, count), 0)
                            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
                            {
                                TransitionToGachaPage(mstGacha, multiple);
                            }, 0)
                            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, null, 0);
                    }
                    else
                    {
                        // The paid confirm dialog receives the price, the count and whether only
                        // paid coin is accepted.
                        DialogManager.Show<GachaConfirmDialog>().SetData(coin, count, isOnlyPaidCoin)
                            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
                            {
                                TransitionToGachaPage(mstGacha, multiple);
                            }, 0);
                    }
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
                    // The free type goes straight to the gacha page with no dialog.
                    TransitionToGachaPage(mstGacha, multiple);
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
                    // Ticket messages always state a count of 1, but multiple is still passed on
                    // to the gacha page.
                    count = 1;
                    DialogManager.Show<ButtonStandardDialogController>()
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                        .SetMessage(string.Format(MST_MESSAGE.GACHA.SELECT_GACHA_WARNING_FORMAT, MST_MESSAGE.ITEM.TICKET, count), 0)
                        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
                        {
                            TransitionToGachaPage(mstGacha, multiple);
                        }, 0);
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
                    // Item draws use multipleCount when multiple and 1 otherwise, and the message
                    // names the item.
                    count = multiple ? mstGacha.baseGachaData.multipleCount : 1;
                    DialogManager.Show<ButtonStandardDialogController>()
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                        .SetMessage(string.Format(MST_MESSAGE.GACHA.SELECT_GACHA_WARNING_FORMAT, mstGacha.baseGachaData.itemName, count), 0)
                        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
                        {
                            TransitionToGachaPage(mstGacha, multiple);
                        }, 0);
                    break;
            }

        }

        /// <summary>
        /// どのくらい足りないのか表示
        /// </summary>
        /// <param name="gachaType">Gacha type.</param>
        /// <param name="shortCoin">Short coin.</param>
        void ShowGachaShortCoinDialog(APP_DEFINE.GACHA.GACHA_TYPE gachaType, int shortCoin)
        {
            // The coin types offer the purchase flow on yes. The free, ticket and item types only
            // show a message, and any other type shows nothing.
            switch (gachaType)
            {
                case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
                    DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                        .SetMessage(string.Format(MST_MESSAGE.GACHA.SHORT_STELLA_MESSAGE, shortCoin), 0)
                        .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ => AppMgrs.purchase.PurchaseStart());
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
                    DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                        .SetMessage(string.Format(MST_MESSAGE.GACHA.SHORTAGE_PAID_COIN_MESSAGE, shortCoin), 0)
                        .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ => AppMgrs.purchase.PurchaseStart());
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.GACHA.SHORT_FRIENDPT_MESSAGE, 0);
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.GACHA.SHORT_TICKET_MESSAGE, 0);
                    break;
                case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.GACHA.SHORT_ITEM_MESSAGE, 0);
                    break;
            }

        }

        void TransitionToGachaPage(GachaData gachaData, bool multiple)
        {
            // ガチャページに遷移
            var dispOpt = new GachaDisplayOption();
            // ガチャ演出に渡すGachaIdを設定
            var gachaOpt = new GachaDirectionDisplayOption();
            gachaOpt.selectGachaData = gachaData;
            // multiple is stored as 1 or 0.
            gachaOpt.isMultiple = Convert.ToInt32(multiple);
            gachaOpt.gachaPanelId = gachaData.baseGachaData.gachaPanelId;

            //ガチャ梯子データ初期化
            Cache.user.ResetUserGhataHistoryData();
            // The history reset runs before the scene change. The direction option is passed as an
            // extra panel option alongside the page option.
            AppMgrs.scene.NextMulti(dispOpt, new PanelDisplayOption[] { gachaOpt }, true);
        }

        void TransitionToScoutPage()
        {
            var dispOpt = new ScoutCatalogPageDisplayOption();
            // The scout button opens the scout catalog page instead of a draw.
            AppMgrs.scene.Next(dispOpt, true);
        }

        void ShowPaymentServiceActDialog()
        {
            // Each tap handler returns while IsProcess is true.
            if (IsProcess()) return;

            DialogManager.Show<ScrollTextDialogController>().SetData(ScrollTextDialogController.DisplayType.Type1)
                .SetMessage(MST_MESSAGE.USER_TERM.ASCT_ANDROID, 0)
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
        }

        /// <summary>
        /// ガチャ履歴のログ生成
        /// </summary>
        void ShowGachaLogDialog()
        {
            if (IsProcess()) return;

            // The history dialog opens only after the log data has loaded.
            repository.LoadGachaLogData()
                .Subscribe(_ =>
                {
                    DialogManager.Show<GachaHistoryDialog>();
                });
        }
        /// <summary>
        /// ガチャ確率ダイアログの表示
        /// </summary>
        void ShowGachaProbabilityDialog()
        {
            if (IsProcess()) return;
            if (gachaGroupListDataView.IsCentering()) return;

            // The dialog receives the selected group and the card pool preloaded during
            // instantiation.
            DialogManager.Show<GachaProbabilityDialog>().SetData(selectedGachaGroup, cardProbabilityPool);
        }

        void ShowPickUpDialog()
        {
            if (IsProcess()) return;
            if (gachaGroupListDataView.IsCentering()) return;

            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            // The pick-up dialog starts at position 0 of the group's viewCharaIds.
            DialogManager.Show<GachaPickUpCharaDetailDialog>().SetData(selectedGachaGroup.viewCharaIds, 0, selectedGachaGroup.gachaGroupId);
        }
    }
}
