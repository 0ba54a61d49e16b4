namespace Rabbit.Data
{
    /// <summary>
    /// イベントリソースインターフェース
    /// </summary>
    public interface IEventResourceData
    {
        /// <summary>
        /// 種類
        /// </summary>
        EVENT_RESOURCE_TYPE Type { get; }

        /// <summary>
        /// パス
        /// </summary>
        string Path { get; }

    }
}
