/*
 * Model contract for the event panel. It resolves the panel's audio, bundle names and resources,
 * caches item data from AppData, and handles button presses.
 */
namespace Rabbit.Model
{
    using System.Collections.Generic;
    using Rabbit.Data;

    /// <summary>
    /// イベントパネルのモデルのインターフェース.
    /// </summary>
    public interface IEventPanelModel
    {
        void PlayEventBgm();

        /// <summary>
        /// Returns the bundle file name for one EVENT_BUNDLE_TYPE.
        /// </summary>
        string GetAssetBandleFileName(EVENT_BUNDLE_TYPE type);

        List<IEventResourceData> GetEventCommonResourceDataList();

        EVENT_BG_LOAD_TYPE GetEventBgLoadType();

        bool IsPlayTitleEffect();

        void SetCacheEventItemData(AppData appData);

        void OnPushEventButton();

        void OnPushExchange();

        void OnPushSpecialStory();

        void OnPushBoxGacha();
    }
}
