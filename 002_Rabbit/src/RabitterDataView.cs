/*
 * Shows one post: account names, comment, an icon chosen by the entry's icon type, and a relative
 * time label derived from how long ago the post opened.
 */
using UnityEngine;

public class RabitterDataView : BaseDataView
{
	public MstRabitterData mRabitterData { get; private set; }

	// 各オブジェクト
	public UILabel lblAccountName;
	public UILabel lblSubAccountName;
	public UILabel lblDate;
	public UILabel lblComment;
	public GameImageView iconImageView;

	/// <summary>
	/// mRabitterData初期化
	/// </summary>
	public void Init(MstRabitterData mRabitterData)
	{
		// ラビットテキスト
		this.mRabitterData = mRabitterData;

		// アイコン画像
		iconImageView.LoadImageName(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RABITTER_ICON], this.mRabitterData.iconType));
		
		// 各テキスト
		UtilComponent.SetLabel(lblAccountName, this.mRabitterData.accountName);
		UtilComponent.SetLabel(lblSubAccountName, this.mRabitterData.subAccountName);
		UtilComponent.SetLabel(lblComment, this.mRabitterData.comment);
		
		// 時刻計算は長いので変数にする
		var sabunTime = AppDateTime.Now - this.mRabitterData.openDate;
		// Only the first unit that reaches one is shown: 2 days 3 hours gives the calendar date, 5
		// hours 20 minutes gives 5 hours, 45 minutes gives 45 minutes, and 30 seconds gives 30
		// seconds. An openDate later than now gives a negative span that fails each test and falls
		// to the seconds branch.
		if (sabunTime.Days >= 1)
		{
			// 1日以上
			UtilComponent.SetLabel(lblDate, string.Format(MST_MESSAGE.RABITTER.NOT_IN_ONE_DAY,
				this.mRabitterData.openDate.Year,
				this.mRabitterData.openDate.Month,
				this.mRabitterData.openDate.Day));
		}
		else if (sabunTime.Hours >= 1)
		{
			UtilComponent.SetLabel(lblDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_HOUR, sabunTime.Hours));
		}
		else if (sabunTime.Minutes >= 1)
		{
			UtilComponent.SetLabel(lblDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_MINNTE, sabunTime.Minutes));
		}
		else
		{
			UtilComponent.SetLabel(lblDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_SECOND, sabunTime.Seconds));
		}
	}

}
