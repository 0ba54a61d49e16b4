/*
 * Holds one avatar attribute row, copying attribute_id and name into readonly fields that only the
 * constructor sets.
 */
using System;

public class MstAvatarAttribute
{
    private readonly Int32 _attributeID;

    private readonly String _name;

    public MstAvatarAttribute(AppData appdata)
    {
        _attributeID = (Int32)appdata["attribute_id"];
        _name = (String)appdata["name"];
    }

    public Int32 AttributeID
    {
        get { return _attributeID; }
    }

    public String Name
    {
        get { return _name; }
    }
}
