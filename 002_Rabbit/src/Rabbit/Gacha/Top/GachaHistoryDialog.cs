/*
 * Shows the gacha history. Prep fills the title and notes, freezes the animator and creates one
 * content row per entry of Cache.user.GachaHistoryData, each given its index. On appear, while
 * despleyed is false, a coroutine lays out the tables over several frames. Only after that does it
 * restore the animator speed and play the show animation.
 */
using System.Collections;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    /// <summary>
    /// ガチャ履歴ダイアログ
    /// </summary>
    public class GachaHistoryDialog : BaseDialogController
    {
        [SerializeField]
        UITable contentsTable;
        [SerializeField]
        UITable historyTable;
        [SerializeField]
        UIScrollView contentsScrollView;
        [SerializeField]
        UILabel warningTitle;
        [SerializeField]
        UILabel warningText;
        [SerializeField]
        GameObject gachaHistoryContentPrefab;

        /// <summary>
        /// プレハブのパス
        /// </summary>
        public override string Path { get { return "Prefabs/Dialog/Gacha/GachaHistoryDialog"; } }

        /// <summary>
        /// 画面を初期化する。
        /// </summary>
        protected override void ViewActionPrep()
        {
            lblTitle.SetLabel(MST_MESSAGE.GACHA.GACHA_HISTORY_TITLE);
            warningTitle.SetLabel(MST_MESSAGE.GACHA.GACHA_HISTORY_NOTES_TITLE);
            warningText.SetLabel(MST_MESSAGE.GACHA.GACHA_HISTORY_NOTES);

            //表示直前フック
            myAnimator.speed = 0;

            for (int i = 0; i < Cache.user.GachaHistoryData.Count; i++)
            {
                // Rows are created under historyTable and receive only their index i.
                GachaHistoryContent t = Instantiate(gachaHistoryContentPrefab, historyTable.transform, false).GetComponent<GachaHistoryContent>();
                t.SafeActive(true);
                t.Init(i);
            }
            this.ViewPreped();
        }

        protected override void ViewActionWillApper()
        {
            // ViewDidApper is called at once whether or not the layout coroutine starts, so it
            // does not wait for the layout.
            if (!despleyed)
            {
                StartCoroutine(RepositionCoroutine());
            }
            this.ViewDidApper();
        }

        private IEnumerator RepositionCoroutine()
        {
            // The inner table goes first, then the outer table on the next frame so it measures
            // the repositioned rows; the scroll view is reset after both.
            historyTable.Reposition();
            yield return null;
            contentsTable.Reposition();
            yield return null;
            contentsScrollView.ResetPosition();
            yield return new WaitForSeconds(0.1f);
            // The animator resumes only now so the show animation plays on content that is already
            // laid out.
            myAnimator.speed = 1;
            //表示直前フック
            PlayShowAnimation();
        }
    }
}
