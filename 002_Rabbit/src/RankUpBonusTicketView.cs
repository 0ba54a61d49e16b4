/*
 * Fills the rank-up view used when a bonus item is given. It writes the message, the before and
 * after ranks, a count label and the icon of the bonus, then loads the shared rank-up background.
 * RankUpBonusDialogController calls SetData from its prep step, and the method ends with
 * ViewPreped.
 */
using static APP_DEFINE;

/// <summary>
/// ランクアップボーナス表示処理(招待券などのアイテム専用クラス)
/// </summary>
public class RankUpBonusTicketView : PrefabBehaviour
{
    public UILabel lblRankUpMessage;         //メッセージ
    public TypewriterEffect typeMessage;        //メッセージ
    public UILabel lblBeforeRank;         //ランクアップ前のランク
    public UILabel lblAfterRank;         //ランクアップ数
    public UILabel lblNowRank;           //ランクアップ用のアイテム用のRANK数値
    public UILabel lblGetRank;          //獲得招待券枚数
    public UISprite itemIcon;           //獲得アイテムのアイコン
	public GameImageView bgImageView;	//背景画像

    /// <summary>
    /// データセット
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(RankUpMessageData data, int beforeRank, int afterRank)
    {
        if (typeMessage != null)
        {
            // 演出
            typeMessage.myText = data.message;
            typeMessage.charsPerSecond = Cache.kvsOption.textSpeedVolume;
        }

        // タグ、改行コードの表示
        UtilComponent.SetLabel(lblRankUpMessage, data.message);

        // RANK数値
        UtilComponent.SetLabel(lblNowRank, afterRank,false);
        UtilComponent.SetLabel(lblAfterRank, string.Format("RANK{0}", afterRank));
        UtilComponent.SetLabel(lblBeforeRank, string.Format("RANK{0}", beforeRank));
        // data.rank wins when it holds text; when it is null or empty the label falls back to the
        // after rank, e.g. rank 20 shows 20.
        if (string.IsNullOrEmpty(data.rank))
        {
            UtilComponent.SetLabel(lblGetRank, afterRank,false);
        }
        else
        {
            UtilComponent.SetLabel(lblGetRank, data.rank);
        }

        if (itemIcon != null)
        {
            // Stella stone, friend points, gold and ticket each map to their own sprite; any other
            // bonus type keeps the sprite already set on the prefab.
            switch (data.bonusType)
            {
                case RESULT.RANKUP_BONUS_TYPE.STELLA_STONE:
                    {
                        itemIcon.spriteName = "icon_stella";
                        break;
                    }
                case RESULT.RANKUP_BONUS_TYPE.FRIEND_PT:
                    {
                        itemIcon.spriteName = "icon_friend";
                        break;
                    }
                case RESULT.RANKUP_BONUS_TYPE.GOLD:
                    {
                        itemIcon.spriteName = "icon_gold";
                        break;
                    }
                case RESULT.RANKUP_BONUS_TYPE.TICKET:
                    {
                        itemIcon.spriteName = "icon_ticket";
                        break;
                    }
            }
        }
			
		// 背景画像の表示
		if (bgImageView != null) {
			// The background file name comes from the shared image-name table, keyed by the common
			// rank-up modal background type.
			bgImageView.LoadImageName(FILE.FORMAT_IMAGE_NAMES[FILE.IMAGE_TYPE.COMMON_RANK_UP_MODAL_BG]);
		}

        ViewPreped();
    }
}
