/*
 * Shows gacha drop rates. SetData takes the group master and a shared GachaCardProbabilityPool.
 * Prep freezes the animator and creates one GachaProbabilityGroup per display entry that has a
 * non-empty title, each filled from the pool. On appear, while despleyed is false, a coroutine
 * lets every group lay itself out, repositions the outer tables, resets scrolling and plays the
 * show animation. When the animation exits, every group returns its card entries to the pool.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    /// <summary>
    /// ガチャ排出確率ダイアログ
    /// </summary>
    public class GachaProbabilityDialog : BaseDialogController
    {
        [SerializeField]
        UIScrollView contentsScrollView;
        [SerializeField]
        UITable contentsTable;
        [SerializeField]
        UITable probablityTable;
        [SerializeField]
        UILabel warningTitle;
        [SerializeField]
        UILabel warningText;
        [SerializeField]
        GameObject gachaProbabilityGroupPrefab;
        [SerializeField]
        Transform gachaProbabilityGroupParent;

        MstGachaGroupData mstGachaGroup;
        GachaCardProbabilityPool gachaCardProbabilityPool;

        /// <summary>
        /// プレハブのパス
        /// </summary>
        public override string Path { get { return "Prefabs/Dialog/Gacha/GachaProbabilityDialog"; } }

        /// <summary>
        /// 上から受け取ることを決めた引数を取得する
        /// </summary>
        /// <param name="args">Arguments.</param>
        public override DialogController SetData(params object[] args)
        {
            // Arguments are positional: index 0 is the group master, index 1 the shared pool.
            this.mstGachaGroup = this.GetArgs<MstGachaGroupData>(0, args);
            this.gachaCardProbabilityPool = this.GetArgs<GachaCardProbabilityPool>(1, args);

            return this;
        }

        /// <summary>
        /// 画面を初期化する。
        /// </summary>
        protected override void ViewActionPrep()
        {
            UtilComponent.SetLabel(lblTitle, MST_MESSAGE.GACHA.GACHA_PROB_TITLE);
            UtilComponent.SetLabel(warningTitle, MST_MESSAGE.GACHA.GACHA_PROB_NOTES_TITLE);
            UtilComponent.SetLabel(warningText, MST_MESSAGE.GACHA.GACHA_PROB_NOTES);

            //表示直前フック
            myAnimator.speed = 0;

            // Entries whose CharaDataTitle is null or empty get no group.
            mstGachaGroup.DiplayProbability
                .Where(displayProbability => !string.IsNullOrEmpty(displayProbability.CharaDataTitle))
                .Select((displayProbability, index) => new { displayProbability, index = index + 1 })
                .Foreach(pair =>
                {
                    // Each group is parented under gachaProbabilityGroupParent and draws its card
                    // entries from the shared pool.
                    GachaProbabilityGroup gachaProbabilityGroup = Instantiate(gachaProbabilityGroupPrefab, gachaProbabilityGroupParent, false).GetComponent<GachaProbabilityGroup>();
                    gachaProbabilityGroup.SafeActive(true);
                    gachaProbabilityGroup.Init(pair.displayProbability, gachaCardProbabilityPool);
                });

            this.ViewPreped();
        }

        protected override void ViewActionWillApper()
        {
            if (!despleyed)
            {
                StartCoroutine(RepositionCoroutine());
            }

            ViewDidApper();
        }

        private IEnumerator RepositionCoroutine()
        {
            // ダイアログを開いた直後にReposition()をしてもProbabilityGroupの配置がバラバラになっていることがあるので、1フレーム待ってからRepositionしています
            yield return null;
            // This query is lazy, so each use re-runs GetChildList and GetComponent; the wait loop
            // below re-evaluates it every frame.
            var gachaProbabilityGroups = probablityTable.GetChildList().Select(child => child.GetComponent<GachaProbabilityGroup>());
            foreach (var gachaProbabilityGroup in gachaProbabilityGroups)
            {
                // Every group lays itself out in its own coroutine, and these run side by side.
                StartCoroutine(gachaProbabilityGroup.RepositionCoroutine());
            }
            // Waits until every group reports RepositionDone so the outer table is positioned with
            // the groups' final sizes.
            while (!gachaProbabilityGroups.All(e => e.RepositionDone))
            {
                yield return null;
            }
            // Then the outer tables and scroll view are settled one per frame, inner to outer.
            probablityTable.Reposition();
            yield return null;
            contentsTable.Reposition();
            yield return null;
            contentsScrollView.ResetPosition();
            yield return null;
            myAnimator.speed = 1;
            //表示直前フック
            PlayShowAnimation();
        }
        public override void AnimExited()
        {
            // Hands every group's card entries back to the shared pool when the dialog's animation
            // exits.
            probablityTable.GetChildList()
                .Select(child => child.GetComponent<GachaProbabilityGroup>())
                .Foreach(gachaProbabilityGroup => gachaProbabilityGroup.ReturnAllCardProbabilities(gachaCardProbabilityPool));
        }
    }
}
