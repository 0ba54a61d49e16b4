/*
 * Copies one sub-login-bonus row out of AppData into properties with private setters during
 * construction. Any missing key or failed cast therefore throws here rather than later.
 */
using System;

public class MstSubLoginBonusData
{
    public MstSubLoginBonusData(AppData appData)
    {
        SubLoginBonusId = (int)appData[ "sub_login_bonus_id" ];
        // Type is parsed from the row's value in appData.
        Type = (APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE)Enum.Parse(typeof(APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE), (string)appData[ "type" ]);
        AssetsBundleId = (int)appData[ "assets_bundle_id" ];
        OpenDate = (DateTime)appData["open_date"];
        CloseDate = (DateTime)appData["close_date"];
		MailTitle = (string)appData[ "mail_title" ];
		MailContent = (string)appData[ "mail_content" ];
        Description = (string)appData["description"];
        OutLineColor = (string)appData["outline_color"];
    }

	public int SubLoginBonusId { get; private set; }
	public APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE Type { get; private set; }
	public int AssetsBundleId { get; private set; }
	public DateTime OpenDate { get; private set; }
	public DateTime CloseDate { get; private set; }
	public string MailTitle { get; private set; }
	public string MailContent { get; private set; }
	public string Description { get; private set; } // チュートリアルセリフ
	public string OutLineColor { get; private set; } // チュートリアルセリフ 文字布太い部分色変更
}
