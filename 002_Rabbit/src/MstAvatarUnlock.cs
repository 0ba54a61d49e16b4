/*
 * Holds one avatar unlock row, copying its columns into readonly fields.
 */
using System;

public class MstAvatarUnlock
{
    private readonly Int32 _avatarUnlockId;

    private readonly Int32 _avatarItemId;

    private readonly Int32 _unlockLv;

    private readonly Int32 _motionId;

    private readonly String _bonusItem;

    public MstAvatarUnlock(AppData appdata)
    {
        _avatarUnlockId = (Int32)appdata["avatar_unlock_id"];
        _avatarItemId = (Int32)appdata["avatar_item_id"];
        _unlockLv = (Int32)appdata["unlock_lv"];

        // The motion ID may come from either of two column names. avatar_motion_id wins when both
        // exist, and when neither exists _motionId keeps its default of 0.
        if (appdata.ContainsKey("avatar_motion_id"))
        {
            _motionId = (Int32)appdata["avatar_motion_id"];
        }
        else if (appdata.ContainsKey("motion_id"))
        {
            _motionId = (Int32)appdata["motion_id"];
        }

        _bonusItem = (String)appdata["bonus_item"];
    }

    public Int32 AvatarUnlockId
    {
        get { return _avatarUnlockId; }
    }

    public Int32 AvatarItemId
    {
        get { return _avatarItemId; }
    }

    public Int32 UnlockLevel
    {
        get { return _unlockLv; }
    }

    public Int32 MotionId
    {
        get { return _motionId; }
    }

    public String BonusItem
    {
        get { return _bonusItem; }
    }
}
