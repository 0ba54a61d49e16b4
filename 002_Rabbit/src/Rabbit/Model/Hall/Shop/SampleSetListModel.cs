/*
 * Returns the open avatar sample entries straight from the cached master data, with no filtering
 * or state of its own.
 */
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Shop
{
    public class SampleSetListModel
    {
        public SampleSetListModel()
        {
        }

        /// <summary>
        /// 表示するサンプルデータを取得する
        /// </summary>
        public List<MstAvatarSampleData> GetSampleDataList()
        {
            return Cache.mst.GetOpenAvatarSampleList();
        }
    }
}
