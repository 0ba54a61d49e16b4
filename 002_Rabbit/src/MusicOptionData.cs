/*
 * Holds game-wide music settings as static fields and turns a speed setting into a marker speed.
 * Only markerTiming is persisted. Its getter loads it from PlayerPrefs on first use and its setter
 * writes it back at once. ResetOptionData deletes the stored keys and clears the cached value so
 * the getter reloads. GetGameSpeed with a track number picks a per-track multiplier and passes it
 * to the float overload.
 */
using UnityEngine;

public static class MusicOptionData
{
    public const float timingRate = 2.0f;
    public static bool needSyncroTap = true;
    public static int SpectorLength = 3;
    /// <summary>
    /// float.MinValue marks the value as not yet loaded from PlayerPrefs.
    /// </summary>
    private static float _markerTiming = float.MinValue;
    public static bool isUseSyncCirlce = true;
    public static float gameSpeed = 1.0f;
    public static int skillEmitRate = 1;
    public static int pushNotice_OnOff = 1;
    public static int heartRecLimit = 1;
    public static int mailDelLimit = 7;
    public static bool isUseEditTimeLine;

    public static bool useCriAudio;

    private const string NewMarkerTiming = "NewMarkerTiming";
    private const string MarkerTiming = "MarkerTiming";
    private const string MarkerSpeed = "MarkerSpeed";

    public static OtoJudge.QUALITY autoPlayQuality;

    public static float markerTiming
    {
        get
        {
            if (_markerTiming == float.MinValue)
            {
                // NewMarkerTiming wins when present; the MarkerTiming key, or 0.25 when neither
                // key exists, is only the fallback.
                float n = UnityEngine.PlayerPrefs.GetFloat(MarkerTiming, 0.25f);
                _markerTiming = UnityEngine.PlayerPrefs.GetFloat(NewMarkerTiming, n);
            }
            return _markerTiming;
        }
        set
        {
            // Only NewMarkerTiming is written; MarkerTiming is read by the getter but never
            // written here.
            _markerTiming = value;
            // Save.
            UnityEngine.PlayerPrefs.SetFloat(NewMarkerTiming, _markerTiming);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public static int GetSkillEmitRate()
    {
        // ret starts at 1, so the second branch returns 1; a value of 10 or more would map to
        // 10000, and zero or less to 1.
        int ret = 1;

        if( ret >= 10 )
        {
            return 10000;
        }
        else if( ret > 0.0f )
        {
            return ret;
        }

        return 1;
    }

    public static float GetGameSpeed( float rate, int trackNumber )
    {
        // Tracks 1 to 3 get their own multiplier; 0, negative numbers and 4 upward all use 1.32.
        switch( trackNumber )
        {
            case 1 : return GetGameSpeed( rate, 0.84f );
            case 2 : return GetGameSpeed( rate, 0.96f );
            case 3 : return GetGameSpeed( rate, 1.14f );
            default: return GetGameSpeed( rate, 1.32f );
        }
    }

    public static float GetGameSpeed( float rate, float subRate = 1.0f )
    {
        // Rates at or above 0.5 use slope 1.6 and lower ones 0.8, so 0.5 gives 1.2, 1.0 gives 2.0
        // and 0.0 gives 0.8, each multiplied by subRate; track 1 at rate 1.0 gives 2.0 × 0.84 =
        // 1.68.
        float r = rate - 0.5f;
        float m = 1.6f;
        if( !(r >= 0.0f) )
        {
            m = 0.8f;
        }

        float speed = subRate * (r * m + 1.2f);

        AppDebug.Log("========GetGameSpeedBase:" + rate + ":" + subRate + "->" + speed);

        return speed;
    }

    public static void ResetOptionData()
    {
        PlayerPrefs.DeleteKey(MarkerTiming);
        PlayerPrefs.DeleteKey(NewMarkerTiming);
        // Both keys are deleted, so the next read returns the default.
        _markerTiming = float.MinValue;
    }
}
