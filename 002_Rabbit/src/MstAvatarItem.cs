/*
 * Holds one avatar item row as fixed data, copying its columns into readonly fields in the
 * constructor. Two columns are transformed on the way in: motion_flg becomes a bool, and
 * attribute_list, a comma-separated string, becomes a list of ints. Every property returns its
 * field directly. AttributeList hands out the same List instance each time, so a caller that edits
 * it changes what every other reader sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MstAvatarItem
{
    private readonly Int32 _avatarItemID;

    private readonly Int32 _category;

    private readonly Int32 _positionGroup;

    private readonly Int32 _slaveNumber;

    private readonly Boolean _motionFlg;

    private readonly Int32 _rare;

    private readonly Int32 _charaProfileID;

    private readonly Int32 _costumeID;

    private readonly String _name;

    private readonly String _desciption;

    private readonly Int32 _maxLv;

    private readonly Int32 _maxExp;

    private readonly Int32 _poolExp;

    private readonly Int32 _allowDirection;

    /// <summary>
    /// Readonly applies only to the reference; the list's contents can still change through
    /// AttributeList.
    /// </summary>
    private readonly List<Int32> _attributeList;

    private readonly Int32 _attributeValue;

    private readonly Int32 _sellPrice;

    private readonly Int32 _selfUnlockID;

    private readonly DateTime _releaseDate;

    public MstAvatarItem(AppData appdata)
    {
        _avatarItemID = (Int32)appdata["avatar_item_id"];
        _category = (Int32)appdata["category"];
        _positionGroup = (Int32)appdata["position_group"];
        _slaveNumber = (Int32)appdata["slave_number"];
        // Only exactly 1 gives true; 0, 2 or -1 all give false. This differs from
        // MstAvatarExchange's promotion_type, which treats any non-zero value as true.
        _motionFlg = (Int32)appdata["motion_flg"] == 1 ? true : false;
        _rare = (Int32)appdata["rare"];
        _charaProfileID = (Int32)appdata["chara_profile_id"];
        _costumeID = (Int32)appdata["costume_id"];
        _name = (String)appdata["name"];
        _desciption = (String)appdata["description"];
        _maxLv = (Int32)appdata["max_lv"];
        _maxExp = (Int32)appdata["max_exp"];
        _poolExp = (Int32)appdata["pool_exp"];
        _allowDirection = (Int32)appdata["allow_direction"];
        _attributeValue = (Int32)appdata["attribute_value"];
        _sellPrice = (Int32)appdata["sell_price"];
        _selfUnlockID = (Int32)appdata["self_unlock_id"];

        // Dropping empty pieces after splitting on commas lets blank text and stray commas
        // through: "" gives an empty list and "3,,7," gives [3, 7]. Each remaining piece still
        // goes to int.Parse, so a piece such as "x" throws and stops construction here.
        _attributeList = ((String)appdata["attribute_list"]).Split(',')
                            .Where(e => !String.IsNullOrEmpty(e)).Select(int.Parse).ToList();

        _releaseDate = (DateTime)appdata["release_date"];
    }

    public Int32 AvatarItemID
    {
        get { return _avatarItemID; }
    }

    public Int32 Category
    {
        get { return _category; }
    }

    public Int32 PositionGroup
    {
        get { return _positionGroup; }
    }

    public Int32 SlaveNumber
    {
        get { return _slaveNumber; }
    }

    public Boolean MotionFlg
    {
        get { return _motionFlg; }
    }

    public Int32 Rare
    {
        get { return _rare; }
    }

    public Int32 CharaProfileID
    {
        get { return _charaProfileID; }
    }

    public Int32 CostumeID
    {
        get { return _costumeID; }
    }

    public String Name
    {
        get { return _name; }
    }

    public String Description
    {
        get { return _desciption; }
    }

    public Int32 MaxLv
    {
        get { return _maxLv; }
    }

    public Int32 MaxExp
    {
        get { return _maxExp; }
    }

    public Int32 PoolExp
    {
        get { return _poolExp; }
    }

    public Int32 AllowDirection
    {
        get { return _allowDirection; }
    }

    public List<Int32> AttributeList
    {
        get { return _attributeList; }
    }

    public Int32 AttributeValue
    {
        get { return _attributeValue; }
    }

    public Int32 SellPrice
    {
        get { return _sellPrice; }
    }

    public Int32 SelfUnlockID
    {
        get { return _selfUnlockID; }
    }

    public DateTime ReleaseDate
    {
        get { return _releaseDate; }
    }
}
