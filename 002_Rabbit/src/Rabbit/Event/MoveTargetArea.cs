/*
 * A button that, after the base confirm handling, opens the mission event stage page for the
 * configured event and area.
 */
using UnityEngine;
using Rabbit.Event;
namespace Rabbit.Event
{
    //指定のイベントステージに移動するためのクラス
    public class MoveTargetArea : ButtonComponent
    {
        [SerializeField]
        private int eventId;
        [SerializeField]
        private int targetAreaId;
        /// <summary>
        /// 決定時の処理
        /// </summary>
        public override void Done()
        {
            base.Done();
            var panel = new MissionEventStageDisplayOption(eventId, targetAreaId);
            AppMgrs.scene.Next(panel, true);
        }
    }
}
