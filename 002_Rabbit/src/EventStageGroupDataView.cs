/*
 * Stage group view for events: it fills one stage view per difficulty slot from the group's event
 * stages and passes dateCount to each before initialising it. It also chooses which stage to
 * select first and can replace the background colour with one chosen by the collection's main
 * attribute.
 */
using System;
using UnityEngine;


    public class EventStageGroupDataView :	StageGroupDataView
    {

        private int dateCount = 1;

        public bool overrideAttributeColor = false;

        public Color ColorRed = Color.red;
        public Color ColorGreen = Color.green;
        public Color ColorBlue = Color.blue;

        public void SetDateCount(int dateCount)
        {
            this.dateCount = dateCount;
        }

        protected override void InitStageDataView(MstStageGroupData stageGroupData)
        {
			if (stageDataViewList.Length > 0)
			{
				//難易度の数だけ表示
				var stages = Cache.mst.eventStage[stageGroupData.stage_group_id];

				foreach (var item in stages)
				{
					// difficulty_label is 1-based while slots are 0-based, so with three slots,
					// labels 1 to 3 fill slots 0 to 2 and any other label is skipped.
					int difficulty_label = item.Value.difficulty_label - 1;
					if (0 <= difficulty_label && difficulty_label < stageDataViewList.Length)
					{
                        // Slots must hold EventStageDataView instances, since the cast result is
                        // used without a null check.
                        EventStageDataView stageDataView = stageDataViewList[difficulty_label] as EventStageDataView;
                        stageDataView.SetDateCount(dateCount);
                        stageDataView.Init(item.Value, true);
                    }
				}
			}
		}

		protected override void InitStageViewList(StageDataView firstStageView, int difficulty_label, GameObject caller)
		{
			//難易度の数だけ表示
			var stages = Cache.mst.eventStage[mstStageGroupData.stage_group_id];

			foreach (var item in stages)
			{
				MstEventStageData mstData = item.Value;

				bool isUnlocked = unlockedStages == null ? false : unlockedStages.Contains(mstData);
				int difficulty_idx = mstData.difficulty_label - 1;
				if (0 <= difficulty_idx && difficulty_idx < stageViewList.Length)
                {
                    ((EventStageDataView)stageViewList[difficulty_idx]).SetDateCount(dateCount);
                    stageViewList[difficulty_idx].Init(mstData, isUnlocked, SelectStageOne, caller);
					// A matching difficulty always wins, even over an earlier pick; otherwise the
					// first unlocked stage is taken only when nothing has been chosen yet.
					if (isUnlocked && (item.Value.difficulty_label == difficulty_label || firstStageView == null))
					{
						firstStageView = stageViewList[difficulty_idx];
					}
				}
			}

			// firstStageView must end up set before it is pushed, either passed in or taken from
			// at least one unlocked stage.
			firstStageView.OnPushStageButton();
		}

        protected override void SetColorBgWidgets(Color setColor)
        {

            // Only collection-type event groups with a red, green or blue main attribute get an
            // override; every other case passes the given colour to the base.
            if (overrideAttributeColor)
            {
                MstEventStageGroupData eventStageGroupData = this.mstStageGroupData as MstEventStageGroupData;

                if (eventStageGroupData == null)
                {
                    base.SetColorBgWidgets(setColor);
                    return;
                }

                APP_DEFINE.EVENT.EVENT_TYPE eventType = Cache.mst.mstEventData[eventStageGroupData.eventId].eventType;

                switch (eventType)
                {
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:

                        MstEventCollectData custumData = Cache.mst.GetEventCollectData(eventStageGroupData.eventId, dateCount, eventStageGroupData.stage_group_id);

                        var color = custumData.mainAttribute;
                        switch (color)
                        {
                            case OtoAttribute.ATTRIB.RED:
                                setColor = ColorRed;
                                break;
                            case OtoAttribute.ATTRIB.GREEN:
                                setColor = ColorGreen;
                                break;
                            case OtoAttribute.ATTRIB.BLUE:
                                setColor = ColorBlue;
                                break;
                        }
                        break;
                }
            }

            base.SetColorBgWidgets(setColor);
        }
    }
