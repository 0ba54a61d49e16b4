namespace Rabbit.Data.RabbitNote
{
    /// <summary>
    /// アイテム情報
    /// </summary>
    public class ItemData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="itemId">item ID</param>
        /// <param name="haveCount">所持数</param>
        /// <param name="needCount">必要数</param>
        public ItemData(int itemId, int haveCount, int needCount)
        {
            // The item-ID constructor always produces a regular item; only the two-argument
            // constructor sets the SP flag.
            isSp = false;

            this.itemId = itemId;
            this.haveCount = haveCount;
            this.needCount = needCount;

            // Throws if itemId has no arousalItem master entry; regular items always carry their
            // master data.
            mst = Cache.mst.arousalItem[itemId];
        }

        /// <summary>
        /// SP音符用
        /// </summary>
        /// <param name="haveCount"></param>
        /// <param name="needCount"></param>
        public ItemData(int haveCount, int needCount)
        {
            isSp = true;
            // The SP note has no master entry, so mst stays null and itemId is 0; check isSp
            // before reading mst.
            itemId = 0;
            this.haveCount = haveCount;
            this.needCount = needCount;
        }

        public int itemId { get; private set; }

        public int haveCount { get; private set; }

        public int needCount { get; private set; }

        public MstArousalItemData mst { get; private set; }

        /// <summary>
        /// SP音符であるかどうか
        /// </summary>
        public bool isSp { get; private set; }

        /// <summary>
        /// 所有数の更新
        /// </summary>
        /// <param name="haveCount">所有数</param>
        public void UpdateHaveCount(int haveCount)
        {
            this.haveCount = haveCount;
        }
    }
}
