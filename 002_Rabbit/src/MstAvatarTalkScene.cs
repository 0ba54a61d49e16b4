/*
 * Holds one step of an avatar talk scene: a scene_id, the talk_id it belongs to and a sequence_no,
 * plus a command, a speaker, a message and display settings. The constructor copies the columns
 * into readonly fields. Only name_color is converted, parsed once into a Unity Color, while
 * text_color stays a raw string. Each getter returns its stored value unchanged.
 */
using System;
using UnityEngine;

public class MstAvatarTalkScene
{
    private readonly Int32 _sceneID;
    private readonly Int32 _talkID;
    private readonly Int32 _sequenceNo;

    private readonly String _commandName;
    private readonly String _parameter;

    private readonly Int32 _avatarID;
    private readonly Int32 _motionID;

    private readonly String _actorName;
    private readonly String _message;

    private readonly Color _nameColor;
    private readonly Int32 _namePlateId;

    private readonly String _textColor;

    private readonly Int32 _balloonType;

    private readonly Int32 _positionType;
    private readonly Int32 _inputWaitState;

    private readonly String _imageName;

    public MstAvatarTalkScene(AppData appData)
    {
        _sceneID = (Int32)appData["scene_id"];
        _talkID = (Int32)appData["talk_id"];
        _sequenceNo = (Int32)appData["sequence_no"];
        _commandName = (String)appData["command_name"];
        // parameter is kept as one raw string next to command_name; nothing here splits or checks
        // it.
        _parameter = (String)appData["parameter"];
        _avatarID = (Int32)appData["avatar_id"];
        _motionID = (Int32)appData["motion_id"];
        _actorName = (String)appData["actor_name"];
        _message = (String)appData["message"];
        String colorCode = (String)appData["name_color"];
        // TryParseHtmlString writes straight into the readonly field, which a constructor may pass
        // as an out argument. Its bool result is not kept, so no later code here can tell whether
        // the parse worked.
        ColorUtility.TryParseHtmlString(colorCode, out _nameColor);
        _namePlateId = (Int32)appData["name_plate_id"];
        // text_color stays as text, so turning it into a colour is left to whoever reads
        // TextColor.
        _textColor = (String)appData["text_color"];
        _balloonType = (Int32)appData["balloon_type"];
        _positionType = (Int32)appData["position_type"];
        _inputWaitState = (Int32)appData["input_wait_state"];
        _imageName = (String)appData["image_name"];
    }

    public Int32 SceneID
    {
        get { return _sceneID; }
    }

    public Int32 TalkID
    {
        get { return _talkID; }
    }

    public Int32 SequenceNo
    {
        get { return _sequenceNo; }
    }

    public String CommandName
    {
        get { return _commandName; }
    }

    public String Parameter
    {
        get { return _parameter; }
    }

    public Int32 AvatarID
    {
        get { return _avatarID; }
    }

    public Int32 MotionID
    {
        get { return _motionID; }
    }

    public String ActorName
    {
        get { return _actorName; }
    }

    public String Message
    {
        get { return _message; }
    }

    public Color NameColor
    {
        get { return _nameColor; }
    }

    public Int32 NamePlateId
    {
        get { return _namePlateId; }
    }

    public String TextColor
    {
        get { return _textColor; }
    }

    public Int32 BallonType
    {
        get { return _balloonType; }
    }

    public Int32 PositionType
    {
        get { return _positionType; }
    }

    public Int32 InputWaitState
    {
        get { return _inputWaitState; }
    }

    public String ImageName
    {
        get { return _imageName; }
    }
}
