/*
 * Runs a horizontally centred list of gacha group pages. LoadGachaGroupDataView fills the grid
 * with one view per group, and Init binds the arrow buttons to step the centering.
 * OnSelectGachaGroup turns the center events of UICenterOnChild into a stream of selected sibling
 * indexes, and also updates arrow visibility and a centering flag that IsCentering reports.
 * SelectGachaGroup moves to an index by centering on it, while SetScroll jumps there by setting
 * the clip offset directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    /// <summary>ガチャグループ一覧</summary>
    public class GachaGroupListDataView : ContentsBehaviour
    {
        /// <summary>スクロールビュー</summary>
        [SerializeField] private UIScrollView scrollView;
        /// <summary>グリッド</summary>
        [SerializeField] private UIGrid grid;
        /// <summary>センタリング用</summary>
        [SerializeField] private UICenterOnChild centerOnChild;
        /// <summary>左ボタン</summary>
        [SerializeField] private ButtonComponent leftButton;
        /// <summary>右ボタン</summary>
        [SerializeField] private ButtonComponent rightButton;

        /// <summary>センタリング中フラグ</summary>
        private bool centering;

        /// <summary>初期化</summary>
        public void Init()
        {
            leftButton.BtnInit(CenterOnPrevious);
            rightButton.BtnInit(CenterOnNext);
        }

        /// <summary>
        /// ガチャグループを選択した
        /// </summary>
        public IObservable<int> OnSelectGachaGroup()
        {
            // UICenterOnChildの結果を受け取る
            var onCenter = Observable.FromEvent<UICenterOnChild.OnCenterCallback, GameObject>(
                                        action => centerObject => action(centerObject),
                                        action => centerOnChild.onCenter += action,
                                        action => centerOnChild.onCenter -= action)
                                     .Publish().RefCount();

            // ←→ボタンの押下状態を反映
            onCenter.Subscribe(centerObject =>
                                {
                                    // Publish and RefCount let the three subscribers share one
                                    // onCenter handler, which is attached on the first
                                    // subscription.
                                    int index = centerObject.transform.GetSiblingIndex();
                                    // The left arrow hides on the first page and the right arrow
                                    // on the last; with four pages, index 3 hides the right arrow.
                                    leftButton.SafeActive(index != 0);
                                    rightButton.SafeActive(index < grid.GetChildList().Count - 1);
                                })
                    .AddTo(this);

            // センタリング中かどうか
            onCenter.Subscribe(_ => centering = true)
                    .AddTo(this);

            // The flag is cleared by onFinished, so IsCentering reports true from a center event
            // until the spring motion ends; all these subscriptions are tied to this component
            // through AddTo.
            Observable.FromEvent<SpringPanel.OnFinished>(
                        action => () => action(),
                        action => centerOnChild.onFinished += action,
                        action => centerOnChild.onFinished -= action)
                        .Subscribe(_ => centering = false)
                        .AddTo(this);

            // 選択されたガチャグループを通知
            return onCenter.Select(centerObject => centerObject.transform.GetSiblingIndex());
        }

        /// <summary> ガチャ番組情報表示を初期化 </summary>
        public void LoadGachaGroupDataView(IEnumerable<MstGachaGroupData> openGachaGroupData)
        {
            // Views are created in the order given, so the sibling indexes reported by the
            // selection stream match positions in openGachaGroupData.
            openGachaGroupData.Foreach(mstGachaGroupData =>
                                        {
                                            GachaGroupDataView gachaGroupDataView = PrefabBehaviour.Load<GachaGroupDataView>(PREFAB_PATH.PARTS.GACHA.GACHA_GROUP_DATA_VIEW,
                                                                                                                                        grid.transform);

                                            gachaGroupDataView.SafeActive(true);
                                            gachaGroupDataView.LoadGroupImage(mstGachaGroupData.gachaGroupId);
                                        });
            grid.Reposition();
        }

        /// <summary>
        /// 次のページへセンタリングさせる
        /// </summary>
        private void CenterOnNext()
        {
            // Nothing happens until some child has been centered.
            if (centerOnChild.centeredObject == null)
            {
                return;
            }

            // The target is the centered child's sibling index plus one, looked up through the
            // grid's child ordering.
            int index = centerOnChild.centeredObject.transform.GetSiblingIndex();

            // 次のページ
            Transform child = grid.GetChild(++index);
            centerOnChild.CenterOn(child);
        }

        /// <summary>
        /// 前のページへセンタリングさせる
        /// </summary>
        private void CenterOnPrevious()
        {
            if (scrollView.centerOnChild.centeredObject == null)
            {
                return;
            }

            // Mirrors CenterOnNext with the index minus one.
            int index = centerOnChild.centeredObject.transform.GetSiblingIndex();

            // 前のページ
            Transform child = grid.GetChild(--index);
            centerOnChild.CenterOn(child);
        }

        /// <summary> 指定したインデックスのガチャグループを選択 </summary>
        public void SelectGachaGroup(int index)
        {
            // UIGridのgetChildが使えるようにするために取得した順番でTransformを指定する
            var child = grid.GetChild(index);
            // The index follows the grid's child ordering, the same ordering that the selection
            // stream reports.
            centerOnChild.CenterOn(child);
        }

        /// <summary> スクロールを指定したインデックスの位置に移動 </summary>
        public void SetScroll(int index)
        {
            var list = grid.GetChildList();
            foreach (var child in list)
            {
                float gridWidth = grid.cellWidth;

                // The clip is offset by index cell widths and the scroll view is moved the
                // opposite way, with no animation; for example, index 2 with a cell width of 600
                // gives a clip offset x of 1200 and a local x of -1200.
                scrollView.panel.clipOffset = new Vector2(index * gridWidth, scrollView.panel.clipOffset.y);
                scrollView.transform.localPosition = new Vector3(-index * gridWidth, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
            }
        }

        /// <summary> センタリング中か </summary>
        public bool IsCentering()
        {
            return centering;
        }
    }
}
