/*
 * Holds one avatar talk row with four avatar item IDs. They are kept both as separate fields and
 * gathered in order into AvatarList, so callers can loop over them.
 */
using System;
using System.Collections.Generic;

public class MstAvatarTalk
{
    private readonly Int32 _talkID;
    private readonly String _name;
    private readonly Int32 _lv;
    /// <summary>
    /// Readonly holds only the reference. AvatarList returns this same list, so edits through it
    /// change later reads, while AvatarItemId1 to AvatarItemId4 stay fixed.
    /// </summary>
    private readonly List<Int32> _avatarList;
    private readonly Int32 _avatarItemId1;
    private readonly Int32 _avatarItemId2;
    private readonly Int32 _avatarItemId3;
    private readonly Int32 _avatarItemId4;

    public MstAvatarTalk(AppData appData)
    {
        _talkID = (Int32)appData["talk_id"];
        _name = (String)appData["name"];
        _lv = (Int32)appData["lv"];
        _avatarItemId1 = (Int32)appData["avatar_item_id_1"];
        _avatarItemId2 = (Int32)appData["avatar_item_id_2"];
        _avatarItemId3 = (Int32)appData["avatar_item_id_3"];
        _avatarItemId4 = (Int32)appData["avatar_item_id_4"];
        // The list always has four entries in column order 1 to 4, because each column is added
        // without a check. For example, 10, 0, 10, 5 gives [10, 0, 10, 5], zeros and repeats
        // included.
        _avatarList = new List<Int32>();
        _avatarList.Add(_avatarItemId1);
        _avatarList.Add(_avatarItemId2);
        _avatarList.Add(_avatarItemId3);
        _avatarList.Add(_avatarItemId4);
    }

    public Int32 TalkID
    {
        get { return _talkID; }
    }

    public String Name
    {
        get { return _name; }
    }

    public Int32 Lv
    {
        get { return _lv; }
    }

    public List<Int32> AvatarList
    {
        get { return _avatarList; }
    }

    public Int32 AvatarItemId1
    {
        get { return _avatarItemId1; }
    }

    public Int32 AvatarItemId2
    {
        get { return _avatarItemId2; }
    }

    public Int32 AvatarItemId3
    {
        get { return _avatarItemId3; }
    }

    public Int32 AvatarItemId4
    {
        get { return _avatarItemId4; }
    }
}
