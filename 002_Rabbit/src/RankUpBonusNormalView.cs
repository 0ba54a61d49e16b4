/// <summary>
/// ランクアップボーナス共通表示処理クラス
/// </summary>
public class RankUpBonusNormalView : PrefabBehaviour
{
	public  UILabel     lblRankUpMessage;         //メッセージ
	public  TypewriterEffect     typeMessage;         //メッセージ
    public UILabel lblBeforeRank;         //ランクアップ前のランク
    public UILabel lblAfterRank;         //ランクアップ数
    
	/// <summary>
	/// データセット
	/// </summary>
	/// <param name="data">Data.</param>
    public void SetData(RankUpMessageData data, int beforeRank, int afterRank)
    {
        // The typewriter effect is optional; when it is absent the message still appears through
        // the label set below.
        if (typeMessage != null)
        {
            // 演出
            typeMessage.myText = data.message;
            typeMessage.charsPerSecond = Cache.kvsOption.textSpeedVolume;
        }

        // タグ、改行コードの表示
        UtilComponent.SetLabel(lblRankUpMessage, data.message);

        // RANK数値
        UtilComponent.SetLabel(lblAfterRank, string.Format("RANK{0}", afterRank));
        // Both ranks use the same "RANK{0}" format, e.g. 11 becomes "RANK11"; ViewPreped then
        // marks this view ready.
        UtilComponent.SetLabel(lblBeforeRank, string.Format("RANK{0}", beforeRank));
        ViewPreped();
    }
}
