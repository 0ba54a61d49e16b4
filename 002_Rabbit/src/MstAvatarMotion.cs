/*
 * Holds one avatar motion row, copying seven columns into readonly fields that the getters return
 * unchanged. The fields are filled only in the constructor, so an instance always reflects the row
 * as it was when created.
 */
using System;

public class MstAvatarMotion
{
    private readonly Int32 _motionID;

    private readonly String _name;

    private readonly String _desciption;

    private readonly String _fileName;

    private readonly Int32 _effectResourceId;

    private readonly Int32 _motionCategory;

    private readonly Int32 _situation;

    public MstAvatarMotion(AppData appdata)
    {
        _motionID = (Int32)appdata["motion_id"];
        _name = (String)appdata["name"];
        _desciption = (String)appdata["description"];
        // file_name is kept as raw text; nothing here checks it or builds a path from it.
        _fileName = (String)appdata["file_name"];
        _effectResourceId = (Int32)appdata["effect_resource_id"];
        _motionCategory = (Int32)appdata["motion_category"];
        _situation = (Int32)appdata["situation"];
    }

    public Int32 MotionID
    {
        get { return _motionID; }
    }

    public String Name
    {
        get { return _name; }
    }

    public String Description
    {
        get { return _desciption; }
    }

    public String FileName
    {
        get { return _fileName; }
    }

    public Int32 EffectResourceId
    {
        get { return _effectResourceId; }
    }

    public Int32 MotionCategory
    {
        get { return _motionCategory; }
    }

    public Int32 Situation
    {
        get { return _situation; }
    }
}
