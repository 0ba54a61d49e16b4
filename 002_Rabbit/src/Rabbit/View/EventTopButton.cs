/*
 * Shows or hides its GameObject on Init and, when tapped, raises TapEventHandler with the
 * EVENT_TOP button type.
 */
using Rabbit.Data;
using UnityEngine;

namespace Rabbit.View
{
	internal class EventTopButton : ContentsBehaviour
	{
		public event EventButtonEventHandler TapEventHandler;

		public void Init(bool isActive)
		{
			UtilComponent.SetActive(gameObject, isActive);
		}

		public void OnTap()
		{
			// The event is invoked directly, so a handler must be subscribed before any tap.
			TapEventHandler(this, new EventButtonEventArgs(EVENT_BUTTON_TYPE.EVENT_TOP));
		}
	}

}
