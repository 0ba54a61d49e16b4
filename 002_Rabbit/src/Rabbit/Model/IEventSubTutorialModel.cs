/*
 * Model contract for event sub-tutorials, which collects their resources, lists them and saves
 * their data.
 */
namespace Rabbit.Model
{
    using System.Collections.Generic;
    using Rabbit.Data;

    /// <summary>
    /// イベントのサブチュートリアルのモデルのインターフェース.
    /// </summary>
    public interface IEventSubTutorialModel
    {
        List<IEventResourceData> GetAllEventSubTutorialResoucrce();

        bool IsLookedTargetEvent();

        /// <summary>
        /// displayTiming defaults to 0 when it is omitted.
        /// </summary>
        List<MstSubTutorialData> GetSubTutorialList(int displayTiming = 0);

        void SaveSubTutorialData();
    }
}
