/*
 * Holds one avatar skill row: the skill ID, the avatar item it belongs to, its name and
 * description, and avatar_lv. The constructor copies them into readonly fields.
 */
using System;

public class MstAvatarSkill
{
    private readonly Int32 _skillID;

    private readonly Int32 _avatarItemID;

    private readonly String _name;

    private readonly String _description;

    private readonly Int32 _avatarLv;

    public MstAvatarSkill(AppData appdata)
    {
        _skillID = (Int32)appdata["skill_id"];
        _avatarItemID = (Int32)appdata["avatar_item_id"];
        _name = (String)appdata["name"];
        _description = (String)appdata["description"];
        // avatar_lv is stored as it is; nothing here compares it with any level.
        _avatarLv = (Int32)appdata["avatar_lv"];
    }

    public Int32 SkillID
    {
        get { return _skillID; }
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

    public Int32 AvatarLv
    {
        get { return _avatarLv; }
    }
}
