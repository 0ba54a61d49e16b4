/*
 * Run-stage obstacle or ground piece. SetParameter hands the item type and player name to the
 * collision component and registers CollisionItem, so a hit reported there reaches the caller's
 * callback with this view. Init and ResetParam set and clear the group and item numbers, and two
 * helpers play the enemy-down and jump-bar clips.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// RunStageのアイテム（取得できるアイテムではない）
/// </summary>
public class RunGameItemView : BaseDataView
{
    #region SerializeField
    /// <summary>
    /// アニメーション
    /// </summary>
    [SerializeField] new Animation animation;
    #endregion

    #region Public
    /// <summary> 衝突処理を持ったコンポーネント </summary>
    public RunGameItemCollisionComponent collisionComp;

    /// <summary> α　テストコード </summary>
    public int itemGroupNo { get; private set; }
    /// <summary> α　テストコード </summary>
    public int itemNo { get; private set; }
    #endregion

    #region Private
    /// <summary> 衝突時に呼ばれるコールバック </summary>
    System.Action<RunGameItemView> collisionCallback;
    #endregion

    /// <summary>
    /// RUN GAME ITEM種別
    /// </summary>
    public enum RUN_GAME_ITEM_TYPE
    {
        /// <summary>
        /// NONE through DEVIL are numbered 0 to 9 in declaration order; GROUND is fixed at 99.
        /// </summary>
        NONE,
        BLOCK,
        BLOCK_LEFT,
        BLOCK_RIGHT,
        JUMP,
        GEYSER,
        ZOMBIE,
        SPOONE,
        PUDDING,
        DEVIL,
        GROUND = 99,
    };

    #region Public
    /// <summary>
    /// パラメータ設定
    /// </summary>
    public void SetParameter(RUN_GAME_ITEM_TYPE itemType, string playerName, System.Action<RunGameItemView> collisionCallback)
    {
        // The callback is stored before the collision component is wired, because CollisionItem
        // invokes it directly when a hit arrives.
        this.collisionCallback = collisionCallback;
        // コリジョンコンポーネントにパラメータをセット
        collisionComp.SetParameter(itemType, playerName, CollisionItem);
    }

    /// <summary>
    /// グループNoとアイテムNo入れる
    /// </summary>
    public void Init(int itemGroupNo, int itemNo)
    {
        this.itemGroupNo = itemGroupNo;
        this.itemNo = itemNo;
    }

    /// <summary>
    /// パラメータをリセット
    /// </summary>
    public void ResetParam()
    {
        itemGroupNo = 0;
        itemNo = 0;
    }

    public IEnumerator PlayEnemyDown()
    {
        var animationKeyName = "enemyDown";

        animation.Play(animationKeyName);
        // The coroutine yields one frame at a time while the clip plays and only then hides the
        // object, so the down animation is seen before it disappears.
        while (animation.IsPlaying(animationKeyName))
        {
            yield return null;
        }
        UtilComponent.SetActive(gameObject, false);
    }
    #endregion

    #region Private
    /// <summary>
    /// アイテムと衝突したときに発生するメソッド
    /// </summary>
    void CollisionItem()
    {
        // 衝突コールバック
        collisionCallback(this);
    }

    public void JumpAnimation()
    {
        var animationKey = "jumpBar";
        // Speed 3 plays the clip at three times its normal rate, and the value stays on the clip
        // state for later plays.
        animation[animationKey].speed = 3;
        animation.Play(animationKey);
    }

	#endregion
}
