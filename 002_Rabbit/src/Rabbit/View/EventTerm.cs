/*
 * Writes an event's period into a label. Both ends go through ConvertFromLanguage and are
 * formatted with _dateFormat, then placed into _termFormat as {0} (start) and {1} (end).
 */
using System;
using UnityEngine;

namespace Rabbit.View
{
	internal class EventTerm : MonoBehaviour
	{
		[SerializeField] private UILabel _term;
		[SerializeField] private string _dateFormat = null;
		[SerializeField] private string _termFormat = null;

		public void SetTerm(DateTime from, DateTime to)
		{
			var fromDate = from.ConvertFromLanguage().ToString(_dateFormat);
			var toDate = to.ConvertFromLanguage().ToString(_dateFormat);
			_term.text = String.Format(_termFormat, fromDate, toDate);
		}
	}
}
