/*
 * Dialog that shows one sub login bonus: its period label, a grid of stamp cells built from master
 * data, and a popup for the cell being granted. SetData must supply the data before the view steps
 * run. The prep step formats the period. The will-appear step builds the grid, stamps cells
 * already granted and, after one second, animates the newest cell and opens the popup. Tapping the
 * item hides the popup and enables the tap screen; tapping the screen runs the decide action and
 * hides the dialog.
 */
namespace Rabbit.SubLoginBonus
{
    using DG.Tweening;
    using UnityEngine;

    public class SubLoginBonusDialog : BaseDialogController
    {
        [Header("サブログインボーナス変数")]
        [SerializeField]
        private UILabel loginTerm;

        [SerializeField]
        protected UILabel description;

        /// <summary>横のアイテム数</summary>
        [SerializeField]
        private int itemCountX;

        /// <summary>縦のアイテム数</summary>
        [SerializeField]
        private int itemCountY;

        /// <summary>公開幅</summary>
        [SerializeField]
        private float itemWidth;

        /// <summary>公開高さ</summary>
        [SerializeField]
        private float itemHeight;

        /// <summary>ボーナスを獲得したときに使うAnimator</summary>
        [SerializeField]
        private Animator popupAnimator;

        /// <summary>ボーナスを獲得したときに使うデータビュー</summary>
        [SerializeField]
        private SubLoginBonusItemInfoDataView popupItemDataView;

        /// <summary>暗転アニメーションが終わるまでタップさせない用のスクリーン</summary>
        [SerializeField]
        private GameObject tapScreen;

        [SerializeField]
        private GameImageView loginBonusImage;

        [SerializeField]
        private Transform gridRoot;

        /// <summary>表示するデータ</summary>
        protected SubLoginBonusData subLoginBonusData;

        public override string PrefabName
        {
            get
            {
                return "SubLoginBonusDialog";
            }
        }

        public override DialogController SetData(params object[] args)
        {
            // Takes the bonus data from the first argument, and every later step reads from it.
            subLoginBonusData = GetArgs<SubLoginBonusData>(0, args);
            return this;
        }

        protected override void ViewActionPrep()
        {
            // Each date is written in the short date format followed by its Japanese weekday in
            // parentheses, and the two dates are joined with a wave dash.
            var openDateDay = subLoginBonusData.OpenDate.ToString("(ddd)", Util.GetCultureInfo("ja-JP"));
            var closeDateDay = subLoginBonusData.CloseDate.ToString("(ddd)", Util.GetCultureInfo("ja-JP"));
            var openDateStr = string.Format("{0}{1}", subLoginBonusData.OpenDate.ToString(MST_MESSAGE.FORMAT.DATE_FORMAT_SHORT), openDateDay);
            var closeDateStr = string.Format("{0}{1}", subLoginBonusData.CloseDate.ToString(MST_MESSAGE.FORMAT.DATE_FORMAT_SHORT), closeDateDay);
            UtilComponent.SetLabel(loginTerm, string.Format("{0}〜{1}", openDateStr, closeDateStr));

            ViewPreped();
        }

        protected override void ViewActionWillApper()
        {
            CheckLoginBonusType();
            base.ViewActionWillApper();
        }

        private void CheckLoginBonusType()
        {
            // Only asset bundle ids below 2 build the grid and popup; ids of 2 or more return
            // before anything is built or changed.
            if (subLoginBonusData.AssetBundleId >= 2)
            {
                return;
            }
            
            // The tap screen stays off while the popup shows, and OnTapItem turns it back on.
            UtilComponent.SetActive(tapScreen, false);
            UtilComponent.SetActive(popupAnimator.gameObject, true);
            loginBonusImage.LoadSubLoginBonusImage(subLoginBonusData.SubLoginBonusId);
            var subLoginBonus = Cache.mst.subLoginBonus[subLoginBonusData.SubLoginBonusId];
            UtilComponent.SetLabel(description, subLoginBonus.Description);
            if (!string.IsNullOrEmpty(subLoginBonus.OutLineColor))
            {
                Color tmpColor;
                ColorUtility.TryParseHtmlString(subLoginBonus.OutLineColor, out tmpColor);
                description.effectColor = tmpColor;
            }

            SubLoginBonusItemInfoDataView latestSubLoginBonusItem = null;
            // The master entry for TargetNo is the item being granted; its No is the stamping
            // cut-off for bonuses that are not date-based.
            var latestMstSubLoginBonusItem = Cache.mst.subLoginBonusItem[subLoginBonusData.SubLoginBonusId][subLoginBonusData.TargetNo];
            // The centre is the offset from the first cell to the middle of the grid; for example,
            // 3 columns, 2 rows, width 100 and height 120 give (100, 60).
            var center = new Vector2(itemWidth * (itemCountX / 2f - 0.5f), itemHeight * (itemCountY / 2f - 0.5f));
            foreach (var item in Cache.mst.subLoginBonusItem[subLoginBonusData.SubLoginBonusId])
            {
                var dataView = PrefabBehaviour.Load<SubLoginBonusItemInfoDataView>(PREFAB_PATH.PARTS.LOGIN_BONUS.SUB_LOGINBONUS_DATA_VIEW, gridRoot, null);
                dataView.Init(item.Value.SubLoginBonusId, item.Value.No);
                // center is passed by ref but only read.
                dataView.transform.localPosition = CalculateItemLocalPosition(item.Value.GridNo, ref center);
                dataView.ViewWillApper();

                // ユーザデータに存在する場合
                if (item.Value.GridNo == subLoginBonusData.GridNo)
                {
                    latestSubLoginBonusItem = dataView;
                }

                // Only items whose No appears in the got-bonus dictionary are stamped, and
                // show-only mode stamps each of them without animation.
                if (subLoginBonusData.GotBonusNoDictionary.ContainsKey(item.Value.No))
                {
                    // show only の場合、アニメ無しで押された感を出す
                    if (subLoginBonusData.ShowOnly)
                    {
                        dataView.ActiveStamp();
                        continue;
                    }

                    switch (subLoginBonusData.BonusType)
                    {
                        // For date bonuses, each granted cell except the current grid cell is
                        // stamped now, which leaves the current cell for the animation.
                        case APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE.DATE:
                            if (subLoginBonusData.GridNo != item.Value.GridNo)
                            {
                                // 付与済みのマスはスタンプを押しておく
                                dataView.ActiveStamp();
                            }
                            break;
                        default:
                            // For other types, granted cells numbered below the target No are
                            // stamped; for example, target No 4 stamps the granted cells numbered
                            // 1 to 3.
                            if (item.Value.No < latestMstSubLoginBonusItem.No)
                            {
                                // 付与済みのマスはスタンプを押しておく
                                dataView.ActiveStamp();
                            }
                            break;
                    }
                }
            }

            // Show-only mode calls OnTapItem straight away, so no animation runs and the tap
            // screen is enabled immediately.
            if (subLoginBonusData.ShowOnly)
            {
                OnTapItem();
                return;
            }

            // After a one-second delay the newest cell plays its get animation, and only when that
            // finishes is the popup filled with the target item and activated.
            this.CallbackWaitForSeconds(
            () =>
            {
                latestSubLoginBonusItem.GetItemAnimation(
                () =>
                {
                    popupItemDataView.Init(latestMstSubLoginBonusItem.SubLoginBonusId, latestMstSubLoginBonusItem.No);
                    popupAnimator.SetBool("isActive", true);
                });
            }, 1f);
        }

        private Vector2 CalculateItemLocalPosition(int gridNo, ref Vector2 center)
        {
            // -1 は 0 始まりに
            var widthChange = (gridNo - 1) % itemCountX;
            // Grid numbers start at 1 and fill each row left to right; with 3 columns, gridNo 5
            // gives column 1, row 1.
            var heightChange = (gridNo - 1) / itemCountX;

            Vector2 vector = Vector2.zero;
            // Columns step right and rows step down from the first cell, then the centre offset
            // recentres the grid on its root; with the numbers above, gridNo 5 lands at (0, -60).
            vector.x = itemWidth * widthChange - center.x;
            vector.y = -1f * (itemHeight * heightChange) + center.y;
            return vector;
        }

        public virtual void OnTapItem()
        {
            UtilComponent.SetActive(tapScreen, true);
            popupAnimator.SetBool("isActive", false);
        }

        /// <summary>
        /// モーダル鬚者タップ
        /// 基本的にどこタップでもOK
        /// </summary>
        public virtual void OnTapScreen()
        {
            // The decide action gets an empty array, and the manager's handler uses it to move on
            // to the next bonus.
            decideAction?.Invoke(new object[0]);
            Hide();
        }

        /// <summary>
        /// The Android back button does nothing here, so back does not close this dialog.
        /// </summary>
        public override void OnAndroidBackButton()
        {
        }
    }
}
