namespace Rabbit.Data
{
    /// <summary>
    /// イベントの自動イベントタイプ（AppealEventAutoEventArgs が運ぶ値）.
    /// 値を使う処理はまだ無い.
    /// </summary>
    public enum EVENT_AUTO_EVENT_TYPE
    {
    }
}
