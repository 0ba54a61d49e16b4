/*
 * Fills the guerrilla schedule dialog for the current day. It picks a weekend or weekday title
 * image from today's day of week, then walks today's timetable entries. Entries whose start time
 * fails the guerrilla flag check are skipped. Every other entry adds one numbered row with its
 * start and end times, and the grid is repositioned once after all rows exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Syrobex;

public class GuerrillaScheduleDialogController : BaseDialogController
{
	[Space]
	public GameImageView titleImageView;
	public UIGrid grid;
	public UILabel lblGuerrillaTitle;

	[SerializeField] private GameObject prefab;

	public override string Path { get { return "Prefabs/Dialog/Live/GuerrillaScheduleDialog"; } }

	private bool isHoliday { get { return (AppDateTime.Now.DayOfWeek == DayOfWeek.Saturday || AppDateTime.Now.DayOfWeek == DayOfWeek.Sunday); } }

	protected override void ViewActionWillApper()
	{
		if (isHoliday)
		{
			titleImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_TITLE_HOLIDAY;
		}
		else
		{
			titleImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_TITLE_WEEKDAY;
		}
		titleImageView.LoadGuerrillaImage(1);
		lblGuerrillaTitle.SetLabel(MST_MESSAGE.LIVE.LIVE_GUERRILLA_TITLE);

		// The timetable is indexed by the day of week as an integer, running from Sunday as 0 to
		// Saturday as 6.
		Dictionary<int, MstGuerrillaTimetableData> dic = Cache.mst.guerrillaTimetable[(int)AppDateTime.Now.DayOfWeek];
		// Only shown rows are counted: if the second entry is skipped, the third entry is labelled
		// 2.
		int _num = 1;

		foreach (KeyValuePair<int, MstGuerrillaTimetableData> item in dic)
		{
			if (!MST_CONFING.CheckGuerrillaFlg(item.Value.startTime))
			{
				continue;
			}

			GameObject _obj = ObjectManager.Instantiate(prefab, grid.transform);
			GuerrillaScheduleDataView dataView = _obj.GetComponent<GuerrillaScheduleDataView>();
			dataView.Initialize();
			dataView.SetNumLabel(string.Format(MESSAGE_DEFINE.EVENT.GUERRILLA_COUNT, _num));
			dataView.SetTimeLabel(item.Value.startTime.ConvertFromLanguage().ToString("H:mm") + "　〜　" + item.Value.endTime.ConvertFromLanguage().ToString("H:mm"));
			dataView.ViewWillApper();
			_num++;
		}

		grid.Reposition();

		base.ViewActionWillApper();
	}
}
