/*
 * Shows a column of idol icons that opens and closes with a DOTween sequence. AddIdolIcon parents
 * each icon into the grid with a rising depth. SwitchOpen sets the matching sound effect on
 * ToggleSe, then fades and slides every icon together. Animating reads true from the sequence's
 * start until it is killed.
 */
namespace Rabbit.Helper.Hall.Costume
{
    using DG.Tweening;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// アイドルアイコン群
    /// </summary>
    public class IdolIconList : MonoBehaviour
    {
        /// <summary>
        /// アニメーション中フラグ
        /// </summary>
        private readonly ReactiveProperty<bool> _animating = new ReactiveProperty<bool>();

        /// <summary>
        /// 切り替え音声
        /// </summary>
        private readonly ReactiveProperty<APP_DEFINE.SE_ID> _toggleSe = new ReactiveProperty<APP_DEFINE.SE_ID>();

        [SerializeField]
        private UIScrollView _idolIconListScrollView;

        [SerializeField]
        private UIGrid _idolIconGrid;

        [SerializeField]
        private float _openDuration = 0.5f;

        /// <summary>
        /// アニメーション中フラグを取得
        /// </summary>
        public IReadOnlyReactiveProperty<bool> Animating
        {
            get { return this._animating; }
        }

        /// <summary>
        /// アイドル切り換え音声を取得
        /// </summary>
        public IReactiveProperty<APP_DEFINE.SE_ID> ToggleSe
        {
            get { return this._toggleSe; }
        }

        /// <summary>
        /// アイドルアイコンの追加
        /// </summary>
        /// <param name="idolIcon">アイドルアイコン</param>
        public void AddIdolIcon(Transform idolIcon)
        {
            idolIcon.SetParent(this._idolIconGrid.transform, false);
            // The count is taken after parenting, so the first icon gets depth 1, the next 2, and
            // later icons draw above earlier ones.
            idolIcon.GetComponent<UIWidget>().depth = this._idolIconGrid.GetChildList().Count; // 逆表示になるため子->親にリストを返している
            idolIcon.transform.localPosition = Vector3.zero;
        }

        public void SwitchOpen(bool open, int selectedIndex)
        {
            if (open)
            {
                this.ToggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_OPEN;
            }
            else
            {
                this.ToggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_CLOSE;
            }

            this._idolIconListScrollView.ResetPosition();
            // Scrolling works only while open; the position is reset before the animation and
            // again when it completes.
            this._idolIconListScrollView.enabled = open;
            var sequence = DOTween.Sequence()
                .OnStart(() => this._animating.Value = true)
                .OnComplete(this._idolIconListScrollView.ResetPosition)
                .OnKill(() => this._animating.Value = false);

            int count = 0;
            this._idolIconGrid.GetChildList().ForEach(e =>
            {
                float toAlpha = open ? 1f : 0f;
                // Opening spaces icons by cell height, e.g. with cellHeight 100 the third child
                // moves to y 200; closing stacks all at y 0.
                float toMoveY = open ? count * this._idolIconGrid.cellHeight : 0f;
                // Each child's name must parse as an integer, or int.Parse throws; the child
                // matching selectedIndex stays fully opaque even when closed.
                var characterProfileId = int.Parse(e.name);

                if (characterProfileId == selectedIndex)
                {
                    toAlpha = 1;
                }

                var widget = e.GetComponent<UIWidget>();
                // Join runs every fade and move in parallel for the same duration, so the whole
                // list animates as one sequence.
                sequence.Join(DOTween.ToAlpha(() => widget.color, (color) => widget.color = color, toAlpha, this._openDuration))
                    .Join(widget.transform.DOLocalMoveY(toMoveY, this._openDuration));
                ++count;
            });

            sequence.Play();
        }
    }
}
