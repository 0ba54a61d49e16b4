/*
 * Asks whether to roll an event bingo gacha once or several times and, if the player has enough
 * items, opens the confirmation dialog for that count. The multi-roll count is the number of items
 * held divided by the per-roll cost, capped at MULTI_MAX_COUNT. Confirming in the next dialog
 * calls this dialog's decide action with the gacha data and the count. Lacking items shows a
 * message that runs the cancel action.
 */
using UnityEngine;

/// <summary>
/// 指定個数のガチャを引くなら いくつ引こう、ダイアログ
/// </summary>
public class EventBingoGachaCountCheckDialogController : BaseDialogController
{
    /// <summary>UIGrid</summary>
    public UIGrid gridButton;

    /// <summary>10連ガチャボタンのオブジェクト</summary>
    public GameObject objMultButton;

    /// <summary>10連ガチャボタンのラベル</summary>
    public UILabel lblMultiCount;

    /// <summary>10連ボタンに表示する最大数</summary>
    public int MULTI_MAX_COUNT = 10;

    public EventGachaDataView eventGachaData { get; private set; }

    /// <summary>
    /// ガチャダイアログのマスタ情報を受け取る(1つ分)
    /// </summary>
    public MstEventBingoGachaData gachaData { get; private set; }

    /// <summary>
    /// ユーザーのアイテム情報を受け取る(1つ分)
    /// </summary>
    public UserEventItemData userItemData { get; private set; }

    /// <summary>
    /// 所持数を受け取る
    /// </summary>
    public int userHavingCount { get; private set; }

    public System.Action cancelCallback { get; private set; }

    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventBingoGachaCountCheckDialog"; } }

    /// <summary>
    /// 選んだガチャのビュー（マスタ情報・ユーザーのアイテム・所持数）を受け取る
    /// </summary>
    public override DialogController SetData(params object[] args)
    {
        // All data is copied from the given gacha view, so that view must not be null.
        this.eventGachaData = this.GetArgs<EventGachaDataView>(0, args);
        this.gachaData = this.eventGachaData.gachaData;
        this.userItemData = this.eventGachaData.userItemData;
        this.userHavingCount = this.eventGachaData.userHavingCount;
        return this;
    }

    /// <summary>
    /// 特殊な引数になるのでオーバーライド
    /// </summary>
    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();

        // With 20 items held, 3 per roll and a cap of 10, the count is 20 / 3 = 6 by integer
        // division; with 40 held it would be 13, clamped to 10.
        int count = this.GetMultiCount();

        // 1回表示なら10連かくていをオブジェクトごと消しておく
        if (count <= 1)
        {
            // When one roll or fewer is affordable the multi button is hidden, and the label text
            // is formatted with 2.
            UtilComponent.SetActive(this.objMultButton, false);
            count = 2;
        }
        else
        {
            UtilComponent.SetActive(this.objMultButton, true);
        }

        // 10連カウント表示
        UtilComponent.SetLabel(this.lblMultiCount, string.Format(MESSAGE_DEFINE.EVENT.BINGO_GACHA_COUNT, count));

        // The grid is laid out again because the multi button may have been hidden or shown.
        this.gridButton.Reposition();
    }

    /// <summary>
    /// ボタンラベルに表示する連続数
    /// </summary>
    private int GetMultiCount()
    {
        int count = this.userHavingCount / this.gachaData.useItemQuantity;

        // 10を超えていたら10にしておく
        if (MULTI_MAX_COUNT < count)
        {
            count = MULTI_MAX_COUNT;
        }
        return count;
    }

    /// <summary>
    /// ガチャシングルボタン
    /// </summary>
    public void OnSingle()
    {
        this.FinalCheck(1);
    }

    /// <summary>
    /// ガチャマルチボタン
    /// </summary>
    public void OnMulti()
    {
        this.FinalCheck(this.GetMultiCount());
    }

    /// <summary>
    /// 1回か10回か意思確認をした後は、確認ダイアログを出す
    /// </summary>
    /// <param name="roll">回し数</param>
    private void FinalCheck(int roll)
    {
        // プロセス処理(二回ガチャ防止)
        if (isProcess)
        {
            return;
        }

        //ガチャを引いて良いか確認
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The dialog hides before the item check, so it closes whether the confirmation or the
        // shortage message follows.
        this.Hide();

        // The confirmation opens when the items held cover the cost times the rolls, or when that
        // product is zero or less; for example, 3 per roll and 6 rolls needs 18.
        int necessaryCount = this.gachaData.useItemQuantity * roll;

        // ガチャを引くのに必要なアイテム数を所持している
        if (this.userHavingCount >= necessaryCount || necessaryCount <= 0)
        {
            string path = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(this.gachaData.eventId);
            string assetName = UtilFile.GetPrefabName<EventBingoGachaConfilmDialogController>();
            AssetBundleManager.Instance.LoadPrefab(path, assetName, ((GameObject prefab) =>
            {
                DialogManager.Show<EventBingoGachaConfilmDialogController>(prefab)
                .SetData(this.gachaData, this.userItemData, roll)
                .SetDecideAction((_args) =>
                {
                    this.decideAction(this.gachaData, roll);
                });
            }));
            return;
        }
        DialogManager.Show<MessageDialogController>().SetMessage(MESSAGE_DEFINE.EVENT.NOT_ENOUGH_ITEM).SetCancelAction(this.cancelAction);
    }
}
