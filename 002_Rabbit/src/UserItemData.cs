/*
 * Holds a user item's id, count and get flag, read from AppData when the object is constructed.
 */
using UnityEngine;
/// <summary>
/// ユーザーアイテムとして管理している情報を保持するクラス
/// </summary>
public class UserItemData 
{
	public AppData appData { get; protected set; }
	
	public UserItemData(AppData appData)
	{
		this.appData = appData;
		this.itemId = (int)this.appData["item_id"];
		this.itemCount = (int)this.appData["count"] ;
		this.itemGetFlg = (int)this.appData["get_flg"] ;
	}


	public virtual int itemId { get; private set;}
	public virtual int itemCount{ get; protected set;}
	public virtual int itemGetFlg{get; protected set;}
	
	/// <summary>
	/// Changes only the property; appData keeps the count it was built with.
	/// </summary>
	public void UpdateItemCount(int count)
	{
		this.itemCount = count;
	}
}
