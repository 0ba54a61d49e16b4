/*
 * Backs the shop footer. Sort category and order reads and toggles are forwarded to a shared
 * SortModel. Banner image paths are built once from master data, and a reactive banner index is
 * advanced on a timer. Banners only rotate after StartBannerTimer has set the flag and
 * GetBannerPathList has filled the list. CheckBannerTimer moves at most one step per call, so it
 * has to be called repeatedly. Time is measured through the shared TimeMeasurement instance under
 * one fixed key.
 */
namespace Rabbit.Model.Hall.Shop
{
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;

    public class FooterMenuModel
    {
        /// <summary>
        /// Key for this model's measurement in TimeMeasurement; any other code using the same key
        /// shares and resets the same timer.
        /// </summary>
        private const string TIME_MEASURE_KEY = "HallShopBanner";
        /// <summary>
        /// Threshold compared with the value TimeMeasurement.CheckTime returns; the banner advances
        /// once that value reaches 5.
        /// </summary>
        private const float CHANGE_BANNER_TIME = 5f;

        private readonly SortModel _sortModel;
        private readonly ReactiveProperty<int> _bannerIndex;

        /// <summary>
        /// Null until GetBannerPathList first runs; CheckBannerTimer treats null the same as an
        /// empty list and does nothing.
        /// </summary>
        private List<string> _bannerPathList;

        public FooterMenuModel(SortModel sortModel)
        {
            _sortModel = sortModel;
            _bannerIndex = new ReactiveProperty<int>();
        }

        public IReadOnlyReactiveProperty<SORT_SHOP> SortCategory
        {
            get
            {
                return _sortModel.SortCategory;
            }
        }

        public IReadOnlyReactiveProperty<SORT_ORDER> SortOrder
        {
            get
            {
                return _sortModel.SortOrder;
            }
        }

        public IReadOnlyReactiveProperty<int> BannerIndex
        {
            get
            {
                return _bannerIndex;
            }
        }

        public void SwitchSort()
        {
            _sortModel.SwitchSort();
        }

        public void SwitchSortOrder()
        {
            _sortModel.SwitchSortOrder();
        }

        public List<string> GetBannerPathList()
        {
            // Built only on the first call; later calls return the same list instance, so later
            // changes to the open sample list are not picked up.
            if(_bannerPathList == null)
            {
                _bannerPathList = new List<string>();
                // One path per open avatar sample, in the order master data returns them;
                // BannerIndex indexes into this order.
                Cache.mst.GetOpenAvatarSampleList().Select(e => e.sampleId)
                    .Foreach(e => {
                        //ファイルのパスをリストに詰める
                        var bannerPath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE_BANNER], e);
                        _bannerPathList.Add(bannerPath);
                    });
            }

            return _bannerPathList;
        }

        /// <summary>
        /// バナー自動送りのスイッチ
        /// </summary>
        public void StartBannerTimer(){
            _isBannerTimerStart = true;
            TimeMeasurement.instance.CheckTime(TIME_MEASURE_KEY);
        }

        /// <summary>
        /// Set by StartBannerTimer and never cleared here; until it is set, CheckBannerTimer
        /// returns at once.
        /// </summary>
        private bool _isBannerTimerStart;

        public void CheckBannerTimer()
        {
            //バナーがなかったら処理なし
            if (!_isBannerTimerStart || _bannerPathList == null || _bannerPathList.Count == 0) return;

            //スクロールして一定時間経過をチェック
            if (TimeMeasurement.instance.CheckTime(TIME_MEASURE_KEY) >= CHANGE_BANNER_TIME)
            {
                // Reset before moving, so the next step needs another full interval.
                TimeMeasurement.instance.Reset(TIME_MEASURE_KEY);

                //自動スクロール
                var bannerIndex = _bannerIndex.Value + 1;
                // Wraps around at the end, e.g. with 3 banners index 2 becomes 3, which is not
                // below Count 3, so the index returns to 0.
                if (_bannerPathList.Count > bannerIndex)
                {
                    _bannerIndex.Value = bannerIndex;
                }
                else
                {
                    //最初に戻る
                    _bannerIndex.Value = 0;
                }

            }
        }

    }
}
