/*
 * Contract for the gacha top screen's data source. It provides observable loads of the top
 * response and the log data, and lookups of open gacha groups, gachas and scouts by index or id.
 * It also starts or stops a top-screen effect.
 */
namespace Rabbit.Gacha.Top
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UniRx;
    using Rabbit.Helper;
    using Rabbit.Model;

    /// <summary>
    /// ガチャトップのRepositoryのインターフェース.
    /// </summary>
    public interface IGachaTopRepository
    {
        IObservable<Unit> GetGachaTopResponse();

        void AddGachaResource(ResourceDownLoad rd);

        IObservable<Unit> LoadGachaLogData();

        IEnumerable<MstGachaGroupData> GetOpenGachaGroups();

        MstGachaGroupData GetOpenGachaGroupByIndex(int index);

        /// <summary>
        /// Each result pairs open-gacha data with its BaseGachaData for the group at the given
        /// index.
        /// </summary>
        IEnumerable<Tuple<OpenGachaData, BaseGachaData>> GetOpenGacha(int index);

        IEnumerable<Tuple<OpenEventGachaData, BaseGachaData>> GetOpenEventGacha(int index);

        MstScoutData GetOpenScout(int gachaGroupId);

        int GetShortCoin(int gachaId, bool multiple);

        GachaData GetGachaData(int gachaId);

        int FindIndex(int gachaId);

        void PlayEffect(int viewEffectType, Action<AssetBundleGachaTopEffect> createAction);

        void StopEffect();
    }
}
