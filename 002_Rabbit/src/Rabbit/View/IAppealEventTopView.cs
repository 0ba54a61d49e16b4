/*
 * Declares the view for the appeal event top screen: set up from AppealEventTopUIData with int
 * callbacks for map and story taps, then updated through item refreshes and map animations.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

namespace Rabbit.View
{
	public interface IAppealEventTopView
	{
		event EventButtonEventHandler _eventButtonEventHandler;

        void InitView(AppealEventTopUIData topApiData, Action<int> tapMapButtonAction, Action<int> tapStoryButtonAction);

        void ResetTweens();

        void UpdateEventItem(List<IEventItemData> eventItemDataList);

		void PlayOpenMapAnim(AppealEventTopUIData uiData, Action<int> endAction = null);

		void ReplayMapAnim();
	}
}
