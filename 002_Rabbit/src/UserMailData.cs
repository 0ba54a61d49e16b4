using System;

/// <summary>
/// Mail wrapper that reads every field from appData on each access, so a missing key throws when
/// read, not when built.
/// </summary>
public class UserMailData
{
	private AppData _itemData;
	public UserMailData(AppData appData)
	{
		this.appData = appData;
	}
	
	/// <summary>
	/// このクラスの実体となる情報
	/// </summary>
	public AppData appData { get; protected set; }
	
	/// <summary>
	/// メールID(システムから)
	/// </summary>
	public string mailUniqueId{ get { return (string)this.appData["mail_unique_id"];} }
	
	/// <summary>
	/// ユーザID
	/// </summary>
	public string userId{ get{ return (string)this.appData["user_id"];} }
	
	/// <summary>
	/// 送信者のユーザID
	/// </summary>
	public string sendUserId{ get{ return (string)this.appData["send_user_id"];}}
	
	/// <summary>
	/// 送信者名
	/// </summary>
	public string sendUser{ get { return (string)this.appData["send_user"];}}
	
	/// <summary>
	/// タイトル
	/// </summary>
	public string title{ get { return (string)this.appData["title"];}}

	/// <summary>
	/// コンテンツ
	/// </summary>
	public string content{ get { return (string)this.appData["content"];}}
	
	/// <summary>
	/// ステータス
	/// </summary>
	public int  status{ get { return (int)this.appData["status"];}}
	
	/// <summary>
	/// ギフト受取フラグ
	/// </summary>
	public int  giftAcceptFlg{ get { return (int)this.appData["gift_accept_flg"];}}
	
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int delFlg{ get { return (int)this.appData["del_flg"];}}
	
	/// <summary>
	/// メール送信日時
	/// </summary>
	public DateTime  createDate{ get { return (DateTime)this.appData["create_date"];}}
	
	/// <summary>
	/// メール受取日時
	/// </summary>
	public string  updateDate{ get { return (string)this.appData["update_date"];}}
	
	/// <summary>
	/// システム更新日時
	/// </summary>
	public string  systemUpdateDate{ get { return (string)this.appData["system_update_date"];}}

	/// <summary>
	/// Parsed once and cached; later changes to item_data are not seen.
	/// </summary>
	public AppData itemData
	{
		get
		{
			if(this._itemData != null)
			{
				return this._itemData;
			}
			// A non-empty item_data string is parsed as JSON; otherwise the raw value is kept as
			// it is.
			if( !string.IsNullOrEmpty((string)this.appData["item_data"]) ){
				this._itemData = MiniJsonData.Deserialize((string)this.appData["item_data"]);
			}else{
				this._itemData = this.appData["item_data"];
			}
			return this._itemData;
		}
	}
}
