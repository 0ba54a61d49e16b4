/*
 * Switches an event stage icon's look from its picture type: the opened icon stays visible, and a
 * shadow is laid over it only for GLAY_OUT.
 */
using UnityEngine;
using Rabbit.Data;

namespace Rabbit.View
{
    /// <summary>
    /// イベントステージアイコン
    /// </summary>
    public class EventStageIcon : UtilComponent
    {
        #region Serializable
        [SerializeField] UISprite _openedIcon = null;
        #endregion

        #region Serializable
        [SerializeField] UISprite _closedShadow = null;
        #endregion

        private EVENT_MAP_PICT_TYPE _pictType;

        /// <summary>
        /// アイコンの種類を切り替える
        /// </summary>
        /// <param name="pictType">画像の種類</param>
        internal void SwitchIcon(EVENT_MAP_PICT_TYPE pictType)
        {
            _pictType = pictType;

            var isClosed = pictType == EVENT_MAP_PICT_TYPE.GLAY_OUT;
            
            SetActive(_openedIcon, true);
            SetActive(_closedShadow, isClosed);
        }
        /// <summary>
        /// アイコンを更新する
        /// </summary>
        public void UpdateIcon(EVENT_MAP_PICT_TYPE pictType)
        {
            // _pictType starts at the enum's default value, so a first UpdateIcon with that value
            // changes nothing; SwitchIcon applies a type unconditionally.
            if(_pictType == pictType)
            {
                return;
            }

            SwitchIcon(pictType);
        }


    }
}
