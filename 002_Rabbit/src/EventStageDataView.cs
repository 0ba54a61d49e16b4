/*
 * Stage view for event stages: it reads stage master data from the event stage table and user
 * progress from Cache.user.eventStage. It then shows the cost in event items or HP, an item icon
 * chosen by the collection's main attribute, and the point multiplier against the group's
 * difficulty-1 stage. Collection lookups depend on dateCount, which the group view sets before
 * Init.
 */
using System;
using UnityEngine;

    public class EventStageDataView :	StageDataView
    {


        public GameImageView useItemImageView;
        public UISprite heartImgae;

        public UILabel lblEventPointRate;
        public string formatEventPointRate = "×{0}";

        /// <summary>
        /// Passed with the event and group IDs to GetEventCollectData to pick the collection
        /// record.
        /// </summary>
        private int dateCount = 1;

        public void SetDateCount(int dateCount) {
            this.dateCount = dateCount;
        }

        private MstEventStageData GetEventStageData(int stage_id)
        {
            return Cache.mst.GetMstEventStageDataOne(stage_id);
        }

        protected override MstStageData GetMstStageData(int stage_id)
        {
            return GetEventStageData(stage_id);
        }

        protected override void CheckUserStageData(MstStageData mstStage)
        {
            if (mstStage != null && Cache.user.eventStage.ContainsKey(mstStage.stage_id))
            {
                userStageData = Cache.user.eventStage[mstStage.stage_id];
                // The stored status is an integer and is converted to the stage status enum; when
                // no record exists, userStageData becomes null but playableStatus keeps its
                // previous value.
                playableStatus = (APP_DEFINE.LIVE.STAGE_STATUS)Enum.ToObject(typeof(APP_DEFINE.LIVE.STAGE_STATUS), userStageData.status);
            }
            else
            {
                userStageData = null;
            }
        }

        protected override void SetUsePoint()
        {
            MstEventStageData eventStageData = mstStageData as MstEventStageData;

            if (eventStageData == null) return;

            MstEventData eventData = Cache.mst.mstEventData[eventStageData.eventId];

            if (eventStageData.isConsumeItem)
            {
                // Cost scales by costRatio, so 5 items at ratio 2 shows 10; item stages show
                // lostItemCount and the others show lost_hp.
                UtilComponent.SetLabel(needHeartLabel, string.Format(formatneedHeart, eventStageData.lostItemCount * costRatio));
            }
            else
            {
                UtilComponent.SetLabel(needHeartLabel, string.Format(formatneedHeart, eventStageData.lost_hp * costRatio));
            }
            if (useItemImageView != null)
            {
                // Only collection-type events swap between the item icon and the heart; other
                // types leave both objects as they are.
                switch(Cache.mst.mstEventData[eventStageData.eventId].eventType)
                {
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:

                        MstEventCollectData custumData = Cache.mst.GetEventCollectData(eventStageData.eventId, dateCount, eventStageData.stage_group_id);

                        if (eventStageData.isConsumeItem) // アイテムの場合
                        {
                            UtilComponent.SetActive(useItemImageView, true);
                            UtilComponent.SetActive(heartImgae, false);


                            var color = custumData.mainAttribute;
                            var format = string.Empty;

                            // Attributes other than red, green and blue leave format empty, so no
                            // image is loaded and the icon keeps its previous image.
                            switch(color)
                            {
                                case OtoAttribute.ATTRIB.RED:
                                    format = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_RED];
                                    break;
                                case OtoAttribute.ATTRIB.GREEN:
                                    format = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_GREEN];
                                    break;
                                case OtoAttribute.ATTRIB.BLUE:
                                    format = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BLUE];
                                    break;
                            }

                            if (!string.IsNullOrEmpty(format))
                            {                             
                                useItemImageView.LoadImageName(string.Format(format, eventStageData.eventId));
                            }
                        }
                        else
                        {
                            UtilComponent.SetActive(useItemImageView, false);
                            UtilComponent.SetActive(heartImgae, true);
                        }

                        break;
                }
            }


            
            int pointRate = 1;
            // Difficulty 1 is the baseline and keeps a rate of 1. Other stages divide by the
            // difficulty-1 stage of the same group using integer division, so 300/100 shows ×3 and
            // 250/100 shows ×2. A missing baseline, or one with zero points, leaves the rate at 1.
            if (eventStageData.difficulty_label != 1)
            {
                foreach (var item in Cache.mst.eventStage[eventStageData.stage_group_id])
                {
                    if (item.Value.difficulty_label == 1)
                    {
                        MstEventStageData normalStageData = item.Value;
                        if (normalStageData.eventPoint != 0)
                        {
                            pointRate = eventStageData.eventPoint / normalStageData.eventPoint;
                        }
                        break;
                    }
                }
            }
            UtilComponent.SetLabel(lblEventPointRate, string.Format(formatEventPointRate, pointRate));
        }

        public override void UpdateHpLabelColor()
        {
            if (mstStageData == null) return;

            MstEventStageData eventStageData = mstStageData as MstEventStageData;
            if (eventStageData.isConsumeItem)
            {

                var custumData = Cache.mst.GetEventCollectData(eventStageData.eventId, dateCount, eventStageData.stage_group_id);

                // Items not present in the user's holdings count as 0.
                int itemcount = !Cache.user.eventItemHaving.ContainsKey(custumData.lostItemId) ? 0 : Cache.user.eventItemHaving[custumData.lostItemId].itemCount;


                // Short when holdings fall below the scaled cost; for example, 8 held against 5 ×
                // 2 = 10 turns the label red.
                bool isShort = itemcount < eventStageData.lostItemCount * costRatio ? true : false;

                // Returns early when the state is unchanged, so the colour is only written when it
                // changes.
                if (this.isShortHp == isShort)
                {
                    return;
                }

                this.isShortHp = isShort;

                Color textColor = this.isShortHp ? APP_DEFINE.COLOR.red : APP_DEFINE.COLOR.white;

                UtilComponent.SetWidgetColor(this.needHeartLabel, textColor);
            }
            else
            {
                base.UpdateHpLabelColor();
            }
        }
    }
