/*
 * Holds one reward or drop entry: its id, type and quantity, plus any brooches granted with it. An
 * entry is read from server AppData or built directly from a drop type and id. The integer type is
 * turned into APP_DEFINE.DROP_TYPE, which drives the icon image type, the display name looked up
 * in the Cache.mst master tables or MST_MESSAGE, and the quantity text. ItemNameWithQuantity joins
 * the name and the quantity text, and CreateItemApiDataInJson parses a JSON string into a list of
 * these entries.
 */
using System.Collections.Generic;

public class ItemApiData
{
	/// <summary>
	/// Kept for DumpData, and null when the entry is built from a drop type and id.
	/// </summary>
	protected AppData		appData;
	public		ItemApiData(AppData appData)
	{
		this.appData = appData;
		// Id and type are assigned inside GetData callbacks rather than by direct indexing.
		appData.GetData("item_id", delegate(AppData val) {	_itemId = (int)val;			});
		appData.GetData("item_type", delegate(AppData val) {	_itemType = (int)val;		});	
		// item_quantity is preferred over item_count, and with neither key the quantity stays 0.
		if(appData.ContainsKey("item_quantity")) {
			_itemQuantity = (int)this.appData["item_quantity"];
		}
		else if(appData.ContainsKey("item_count")) {
			_itemQuantity = (int)this.appData["item_count"];//古いデータ対応
		}
		
		// Created on every AppData path, so BroochDataList is non-null here even when there are no
		// brooches.
		_broochDataList = new List<UserBroochData>();
		if(appData.ContainsKey("additional_brooch"))
		{
			AppData additional_brooch = appData["additional_brooch"];
			// additional_brooch may be a list or a keyed map; for a map only the values are used
			// and the keys are ignored.
			if(additional_brooch.IsArray)
			{
				foreach(AppData a in additional_brooch) {
					_broochDataList.Add(new UserBroochData(a));
				}
			}
			else if(additional_brooch.IsMap)
			{
				foreach(KeyValuePair<object, object> ap in additional_brooch)	{
					_broochDataList.Add(new UserBroochData(ap.Value as AppData));
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a single unit of the given type without AppData; the brooch list is not created on
	/// this path and stays null.
	/// </summary>
	public ItemApiData(APP_DEFINE.DROP_TYPE type, int id)
	{
		_itemId = id;
		_itemType = (int)type;
		_itemQuantity = 1;
	}
	
	int				_itemId;
	public virtual int itemId
	{
		get {
			return _itemId;
		}
	}
	
	int				_itemQuantity;
	public virtual int itemQuantity
	{
		get {
			return _itemQuantity;
		}
		// Writable so callers can change the count, and dropUnit and ItemNameWithQuantity read the
		// new value.
		set {
			_itemQuantity = value;
		}
	}
		
	int				_itemType;
	public virtual int itemType
	{
		get {
			return _itemType;
		}
	}
	
	readonly List<UserBroochData>	_broochDataList;
	public virtual List<UserBroochData> BroochDataList
	{
		get {
			return _broochDataList;
		}
	}
	
	public APP_DEFINE.DROP_TYPE dropType
	{
		get {
			// Enum.ToObject accepts any integer, so an undefined type value still converts and
			// then falls to the default branches below.
			return (APP_DEFINE.DROP_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.DROP_TYPE), itemType);
		}
	}

    public APP_DEFINE.FILE.IMAGE_TYPE IconImageType {
        get {
            switch(dropType) {
                case APP_DEFINE.DROP_TYPE.CHARA:
                    return APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;
                case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
                    return APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S;
                case APP_DEFINE.DROP_TYPE.ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S;
                case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
                case APP_DEFINE.DROP_TYPE.GACHA_PT:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT;
                // Paid and free paid coins share one icon.
                case APP_DEFINE.DROP_TYPE.PAID_COIN:
                case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR;
                case APP_DEFINE.DROP_TYPE.GAME_COIN:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN;
                case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET;
                case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT;
                case APP_DEFINE.DROP_TYPE.PINS:
                    return APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON;
                case APP_DEFINE.DROP_TYPE.CURE_ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE;
                case APP_DEFINE.DROP_TYPE.STILL:
                    return APP_DEFINE.FILE.IMAGE_TYPE.STILL_ICON;
                case APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG:
                    return APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_S;
                case APP_DEFINE.DROP_TYPE.HALL_AVATAR:
                    return APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON;
                case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:
                    return APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON;
                case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING;
                case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
                    return APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE;
                // Types without a listed icon, such as BROOCH or EVENT_POINT, get NONE.
                default:
                    return APP_DEFINE.FILE.IMAGE_TYPE.NONE;
            }
        }
    }

    /// <summary>
    /// アイテム名を取得
    /// </summary>
    public string itemName
	{
		get {
			switch(dropType)
			{
			// All three character kinds take their name from the chara master table.
			case APP_DEFINE.DROP_TYPE.CHARA:			return Cache.mst.chara[itemId].name;
			case APP_DEFINE.DROP_TYPE.SECRET_CHARA:		return Cache.mst.chara[itemId].name;//シークレットは特にメッセージ出さなくてよくなったぽ
			case APP_DEFINE.DROP_TYPE.BROOCH_CHARA:		return Cache.mst.chara[itemId].name;
			case APP_DEFINE.DROP_TYPE.ITEM:				return Cache.mst.item[itemId].name;
			case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:		return Cache.mst.arousalItem[itemId].name;
			// Currency-like types use fixed MST_MESSAGE text and ignore itemId.
			case APP_DEFINE.DROP_TYPE.GACHA_PT:			return MST_MESSAGE.ITEM.GACHA_PT_NAME;
			case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:	return MST_MESSAGE.ITEM.MELODY_STAR_NAME;
			case APP_DEFINE.DROP_TYPE.PAID_COIN:		return MST_MESSAGE.ITEM.MELODY_STAR_NAME;
			case APP_DEFINE.DROP_TYPE.GAME_COIN:		return MST_MESSAGE.ITEM.GAME_COIN;
			case APP_DEFINE.DROP_TYPE.GACHA_TICKET:		return MST_MESSAGE.ITEM.GACHA_TICKET;
			case APP_DEFINE.DROP_TYPE.EVENT_POINT:		return MST_MESSAGE.ITEM.EVENT_POINT;
			// Here itemId is used as the key into the event master table.
			case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:	return Cache.mst.mstEventData[itemId].getEventItemText;
			case APP_DEFINE.DROP_TYPE.EVENT_ITEM:		return Cache.mst.eventItem[itemId].title;
            case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:      return Cache.mst.assistItem[itemId].name;
            case APP_DEFINE.DROP_TYPE.SCOUT_POINT:		return MST_MESSAGE.ITEM.SCOUT_POINT;
			case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:return Cache.mst.overlimitItem[itemId].name;
			case APP_DEFINE.DROP_TYPE.PINS:				return Cache.mst.mstPins[itemId].name;
			case APP_DEFINE.DROP_TYPE.CURE_ITEM:		return Cache.mst.cureItem[itemId].itemName;
			case APP_DEFINE.DROP_TYPE.STILL:			return Cache.mst.photo[itemId].photoName;
			case APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG:	return Cache.mst.BackgroundData[ itemId ].Name;
			// Costume and ornament share the AvatarItem table.
			case APP_DEFINE.DROP_TYPE.HALL_AVATAR:		return Cache.mst.AvatarItem[ itemId ].Name;
			case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:	return Cache.mst.AvatarItem[ itemId ].Name;
			case APP_DEFINE.DROP_TYPE.HALL_COIN:		return MST_MESSAGE.ITEM.HALL_COIN;
			case APP_DEFINE.DROP_TYPE.AVATAR_MOTION:	return Cache.mst.AvatarMotion[ itemId ].Name;
			case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:		return Cache.mst.puddingItem[ itemId ].Name;
			case APP_DEFINE.DROP_TYPE.BROOCH:			return Cache.mst.Brooch[ itemId ].Name;
			// Unlisted types yield an empty name.
			default:									return string.Empty;
			}
		}
	}

    public string dropUnit {
        get {
            // Event items build their unit from the item's readName, so quantity 3 gives "3"
            // followed by that name.
            if(dropType == APP_DEFINE.DROP_TYPE.EVENT_ITEM) {
                var eventItem = Cache.mst.eventItem[itemId];
                return string.Format("{0}{1}", itemQuantity, eventItem.readName);
            }
            // Other types use a per-type format string in which {0} is the quantity.
            return string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[dropType], itemQuantity);
        }
    }

    public string ItemNameWithQuantity() {
        // Name and unit are joined with no separator.
        return string.Format("{0}{1}", itemName, dropUnit);
    }

    public virtual void DumpData() {
        AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
    }

    /// <summary>
    /// Jsonデータ化されたアイテムApiデータの生成
    /// </summary>
    /// <param name="dataStr">Json化されたデータ</param>
    /// <returns></returns>
    public static List<ItemApiData> CreateItemApiDataInJson(string dataStr) {
        var resultData = new List<ItemApiData>();
        // Null or empty input yields an empty list, not null.
        if(string.IsNullOrEmpty(dataStr)) {
            return resultData;
        }
        var appData = MiniJsonData.Deserialize(dataStr);
        // The root may be an array or a map of entries, and any other root gives an empty list.
        if(appData.IsArray) {
            foreach(AppData item in appData) {
                resultData.Add(new ItemApiData(item));
            }
        }
        else if(appData.IsMap) {
            foreach(KeyValuePair<object, object> item in appData) {
                resultData.Add(new ItemApiData(item.Value as AppData));
            }
        }
        return resultData;
    }
}
