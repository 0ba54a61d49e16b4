/*
 * Holds one avatar message row: a message ID, the avatar item it belongs to and its text. These
 * are copied once into readonly fields and exposed through getters.
 */
using System;

public class MstAvatarMessage
{
    private readonly Int32 _messageID;

    private readonly Int32 _avatarItemID;

    private readonly String _text;

    public MstAvatarMessage(AppData appData)
    {
        _messageID = (Int32)appData["message_id"];
        _avatarItemID = (Int32)appData["avatar_item_id"];
        _text = (String)appData["text"];
    }

    public Int32 MessageID
    {
        get { return _messageID; }
    }

    public Int32 AvatarItemID
    {
        get { return _avatarItemID; }
    }

    public String Text
    {
        get { return _text; }
    }
}
