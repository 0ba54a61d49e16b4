/*
 * Holds one avatar sample row. Its ID, name and dates are copied as they are, while the three
 * colour columns are kept as strings and parsed into Unity Colors by ToColor each time nameColor,
 * dateColor or backfaceColor is read.
 */
using System;
using UnityEngine;

public class MstAvatarSampleData
{
    private readonly Int32 _sampleId;
    private readonly String _name;
    private readonly DateTime _openDate;
    private readonly DateTime _closeDate;
    private readonly String _nameColor;
    private readonly String _dateColor;
    private readonly String _backfaceColor;

    public MstAvatarSampleData(AppData appData)
    {
        _sampleId       = (Int32)appData["sample_id"];
        _name           = (String)appData["name"];
        _openDate       = (DateTime)appData["open_date"];
        _closeDate      = (DateTime)appData["close_date"];
        _nameColor      = (String)appData["name_color"];
        _dateColor      = (String)appData["date_color"];
        _backfaceColor  = (String)appData["backface_color"];
    }

    public Int32 sampleId
    {
        get { return _sampleId; }
    }
    public String   name
    {
        get { return _name; }
    }
    public DateTime openDate
    {
        get { return _openDate; }
    }
    public DateTime closeDate
    {
        get { return _closeDate; }
    }
    public Color    nameColor
    {
        get { return ToColor(_nameColor); }
    }
    public Color    dateColor
    {
        get { return ToColor(_dateColor); }
    }
    public Color    backfaceColor
    {
        get { return ToColor(_backfaceColor); }
    }

    /// <summary>
    /// Accepts the forms ColorUtility.TryParseHtmlString takes, such as "#FF0000" or "red". On
    /// failure it logs an error naming the sample_id and the bad code, then returns
    /// APP_DEFINE.COLOR.white. Because nothing is cached, a bad code is logged again on every read.
    /// </summary>
    private Color ToColor(String strColor)
    {
        Color color = APP_DEFINE.COLOR.white;
        Color parsedColor;
        if (ColorUtility.TryParseHtmlString(strColor, out parsedColor))
        {
            color = parsedColor;
        }
        else
        {
            AppDebug.LogError("m_avatar_sampleの色情報変換に失敗しました sample_id:" + _sampleId + ", カラーコード:" + strColor);
        }
        return color;
    }
}
