/*
 * Holds one avatar exchange row as fixed data. The constructor copies twelve columns into readonly
 * fields once, and each property returns its field unchanged, so later changes to the AppData do
 * not show through.
 */
using System;

public class MstAvatarExchange
{
    private readonly Int32 _exchangeID;

    private readonly Int32 _avatarItemID;

    private readonly String _name;

    private readonly String _description;

    private readonly Int32 _category;

    private readonly Int32 _priceItemType;

    private readonly Int32 _price;

    private readonly Int32 _limitType;

    private readonly Int32 _limitCount;

    /// <summary>
    /// Stores a flag derived from an integer column, not the column's number itself.
    /// </summary>
    private readonly Boolean _promotionType;

    private readonly DateTime _openDate;

    private readonly DateTime _closeDate;

    public MstAvatarExchange(AppData appdata)
    {
       _exchangeID = (Int32)appdata["exchange_id"];
       _avatarItemID = (Int32)appdata["avatar_item_id"];
       _name = (String)appdata["name"];
       _description = (String)appdata["description"];
       _category = (Int32)appdata["category"];
       _priceItemType = (Int32)appdata["price_item_type"];
       _price = (Int32)appdata["price"];
       _limitType = (Int32)appdata["limit_type"];
       _limitCount = (Int32)appdata["limit_count"];
       // promotion_type becomes a bool by testing against zero: 0 gives false, while 1, 2 or any
       // other value, negatives included, gives true.
       _promotionType = (Int32)appdata["promotion_type"] == 0 ? false : true;
       // open_date and close_date are kept as raw DateTime values. Nothing here compares them with
       // the current time.
       _openDate  = (DateTime)appdata["open_date"];
       _closeDate  =(DateTime)appdata["close_date"];
    }

    public Int32 ExchangeID
    {
        get { return _exchangeID; }
    }

    public Int32 AvatarItemID
    {
        get { return _avatarItemID; }
    }

    public String Name
    {
        get { return _name; }
    }

    public String Description
    {
        get { return _description; }
    }

    public Int32 Category
    {
        get { return _category; }
    }

    public Int32 PriceItemType
    {
        get { return _priceItemType; }
    }

    public Int32 Price
    {
        get { return _price; }
    }

    public Int32 LimitType
    {
        get { return _limitType; }
    }

    public Int32 LimitCount
    {
        get { return _limitCount; }
    }

    public Boolean PromotionType
    {
        get { return _promotionType; }
    }

    public DateTime OpenDate
    {
        get { return _openDate; }
    }

    public DateTime CloseDate
    {
        get { return _closeDate; }
    }
}
