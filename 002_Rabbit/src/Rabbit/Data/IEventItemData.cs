namespace Rabbit.Data
{
    /// <summary>
    /// 報酬アイテムインターフェース
    /// </summary>
    public interface IEventItemData
    {
        /// <summary>
        /// アイテムID
        /// アイテムの種類で意味が異なる
        /// </summary>
        int ItemID { get; }

        /// <summary>
        /// 画像url
        /// </summary>
        string ImageUrl { get; }

        /// <summary>
        /// 個数
        /// </summary>
        int Count { get; }
    }
}
