/*
 * Copies a team row into properties with private setters during construction.
 */
using System;


public class MstTeamData
{
	public MstTeamData(AppData appData)
    {
        team_id = (int)appData[ "team_id" ];
		name = (string)appData[ "name" ];
		sort_no = (int)appData[ "sort_no" ];
        growthboard_display_flg = (int)appData["growthboard_display_flg"]; 
        // When display_start_date is empty, the date becomes one day before the current local time
        // and the constructor returns early, so profileGalleryDisplayFlg stays 0 and
        // profileGalleryOpenDate stays DateTime.MinValue.
        if(string.IsNullOrEmpty((string)appData[ "display_start_date" ]))
        {
            display_start_date = DateTime.Now.AddDays(-1);
            return;
        }
        display_start_date = (DateTime)appData[ "display_start_date" ];
        profileGalleryDisplayFlg = (int)appData[ "profile_gallery_display_flg" ];
        profileGalleryOpenDate = (DateTime)appData[ "profile_gallery_open_date" ];
    }

    public int team_id { get; private set; }
	public string name { get; private set; }
	public int sort_no { get; private set; }
	public int growthboard_display_flg { get; private set; }
    public DateTime display_start_date { get; private set; }
    /** 画像ギャラリー開閉フラグ */
    public int profileGalleryDisplayFlg { get; private set; }
    /** ギャラリー開放日時 */
    public DateTime profileGalleryOpenDate { get; private set; }

}
