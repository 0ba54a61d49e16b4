/*
 * Parses one gacha group row in its constructor. The row yields numbers and flags, a status enum,
 * two comma-separated character id lists, a background Color from an RGB string and three
 * DisplayProbability entries. Each DisplayProbability reads one numbered set of title, before-id
 * and after-id columns, and the group builds them for indexes 1 to 3. Because all parsing happens
 * up front, a malformed id list or colour string throws during construction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// ガチャグループテーブル
/// </summary>
public class DisplayProbability
{
	private readonly string charaDataTitle;
	private readonly int charaDataIdBefore;
	private readonly int charaDataIdAfter;

	public DisplayProbability(AppData record, int index)
	{
		// The index is appended to each column name, so index 2 reads
		// display_probability_chara_data_title2, ..._id_before2 and ..._id_after2. The row needs
		// all three columns for every index used.
		var title_key = string.Format("display_probability_chara_data_title{0}", index);
		var before_key = string.Format("display_probability_chara_data_id_before{0}", index);
		var after_key = string.Format("display_probability_chara_data_id_after{0}", index);

		this.charaDataTitle = (string)record[title_key];
		this.charaDataIdBefore = (int)record[before_key];
		this.charaDataIdAfter = (int)record[after_key];
	}

	public string CharaDataTitle
	{
		get
		{
			return this.charaDataTitle;
		}
	}

	public int CharaDataIdBefore
	{
		get
		{
			return this.charaDataIdBefore;
		}
	}

	public int CharaDataIdAfter
	{
		get
		{
			return this.charaDataIdAfter;
		}
	}

}
public class MstGachaGroupData
{
    /// <summary>
	/// キャラ確率表示のデータ数
	/// </summary>
	private const int probabilityCharaDataMax = 3;
	
    /// <summary>
	/// APIレスポンスデータ
	/// </summary>
	public AppData appData { get; protected set; }

	public int gachaGroupId { get; private set; }
	public int sortId       { get; private set; }
	public int bannerId     { get; private set; }
	public int bgId         { get; private set; }
    public APP_DEFINE.GACHA.GACHA_STATUS status { get; private set; }
	/// <summary>
	/// viewCharaIds gets its list from this field initializer, while viewSecretCharaIds is created
	/// in the constructor. Both are empty, not null, when their column is empty.
	/// </summary>
	public List<int> viewCharaIds = new List<int>();
	public int viewCharaRareLimit    { get; private set; }
	public Color bgColor    { get; private set; }
	public int viewPriority  { get; private set; }
	public string          description { get; private set; }
	public int             iconType    { get; private set; }
	public bool            endDateTimeDisplayFlg { get; private set; }
	public int             viewEffectType    { get; private set; }
	
	public DisplayProbability[]             DiplayProbability    { get; private set; }
	
	public List<int>          viewSecretCharaIds    { get; private set; }
	
	public MstGachaGroupData(AppData appData)
	{
		this.appData = appData;
		gachaGroupId 		    = (int)this.appData["gacha_group_id"];                // ガチャグループID
		sortId					= (int)this.appData["sort_no"];						  // 並び順
		bannerId				= (int)this.appData["banner_id"];						  // アイコンバナーID
		bgId					= (int)this.appData["bg_id"];							  // 背景ID
        status					= GetStatus((int)this.appData["status"]);             // ガチャ開催Status
		
		// 表示キャラクターID
		string viewCharaIdsText = (string)this.appData["view_chara_ids"];
		// Example: "12,34" yields [12, 34]. int.Parse throws on a non-numeric piece or on the
		// empty piece a trailing comma leaves.
		if (!string.IsNullOrEmpty(viewCharaIdsText))
		{
			string[] charaIds = viewCharaIdsText.Split(',');
			foreach (string id in charaIds)
			{
				this.viewCharaIds.Add(int.Parse(id));
			}
		}
		
		this.viewSecretCharaIds = new List<int>();
		
		// シークレットガチャで　表示キャラクターID
		string viewSecretCharaIdsText = (string)this.appData["view_secret_chara_ids"];
		if (!string.IsNullOrEmpty(viewSecretCharaIdsText))
		{
			string[] charaIds = viewSecretCharaIdsText.Split(',');
			foreach (string id in charaIds)
			{
				this.viewSecretCharaIds.Add(int.Parse(id));
			}
		}
		
		
		viewCharaRareLimit      = (int)this.appData["view_chara_rare_limit"];       // ムービーBGルール選択時に使用
		bgColor				    = GetBackgroundColor((string)this.appData["bg_rgb"]);             // 背景色
		viewPriority			= (int)this.appData["view_priority"];					// 演出優先順位
		description             = (string)appData["description"];                     // 説明文
		iconType				= (int)appData["icon_type"];							// 更新アイコン種類
		// Any non-zero value counts as true, not only 1.
		endDateTimeDisplayFlg   = ((int)appData["end_datetime_display_flg"]) != 0;	// 終了時刻表示フラグ
		viewEffectType			= (int)appData["view_effect_type"];						// 演出種別

		// Builds exactly probabilityCharaDataMax entries, for indexes 1, 2 and 3 in that order.
		this.DiplayProbability = Enumerable
			.Range(1, probabilityCharaDataMax)
			.Select(index => new DisplayProbability(appData, index))
			.ToArray();
	}

	private APP_DEFINE.GACHA.GACHA_STATUS GetStatus(int status)
	{
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_STATUS>(status);		
	}
	
	
	
	private Color GetBackgroundColor(string bgRGB)
	{
		// Split is called on bgRGB directly, so the bg_rgb column must not be null.
		string[] bgColor = bgRGB.Split(',');
		var r = 0f;
		var g = 0f;
		var b = 0f;
		var a = 1f;
		
		// Parts map by position to red, green, blue and alpha, and each is divided by 255. Missing
		// parts keep their defaults: 0 for the colours, 1 for alpha. A fifth or later part is
		// still parsed but then ignored. Example: "255,128,0" gives (1, about 0.502, 0, 1).
		for (int i = 0; i < bgColor.Length; i++)
		{
			var rgb = float.Parse(bgColor[i]);
			switch (i) {
			case 0:
				r = rgb / 255;
				break;
			case 1:
				g = rgb / 255;
				break;
			case 2:
				b = rgb / 255;
				break;
			case 3:
				a = rgb / 255;
				break;
			default:
				break;
			}
		}
		
		Color color = new Color(r,g,b,a);	
		
		return color;
	}	
}
