/*
 * Holds shared constants and enums for the adventure scenes: button function states, file-name
 * format strings for character, eye and mouth images, draw depths, name positions, timer keys, and
 * enums for BGM, character, balloon, option, progress, voice and input-wait states. Command names
 * are lowercase string constants in COMMAND, and FULL_COMMAND_PARAMETER lists the three mode
 * values 0 to 2. Every member is static readonly, const or an enum, so this class holds no state
 * that changes at runtime.
 */
using UnityEngine;

public class ADVENTURE_DEFINE
{
    // ボタン系の状勢状態型
    public static readonly int FNC_STATE_NONE = 0;
    public static readonly int FNC_STATE_AUTO = 1;
    public static readonly int FNC_STATE_SKIP = 2;
    public static readonly int FNC_STATE_RE_SKIP = 3;

    /// <summary>
    /// Used as a string.Format pattern: {0:D5} zero-pads an integer to five digits, so id 12 and
    /// part "a" give chara_actor_00012_a.png; the eye and mouth formats add a third index padded to
    /// two digits, e.g. eye_00012_a_03.png.
    /// </summary>
    public static readonly string formatCharaActor = "chara_actor_{0:D5}_{1}.png";
    public static readonly string formatEyePart = "eye_{0:D5}_{1}_{2:D2}.png";
    public static readonly string formatMouthPart = "mouth_{0:D5}_{1}_{2:D2}.png";

    public static readonly int CHARA_DEPTH_ACTIVE = 110;
    /// <summary>
    /// Computed once when the class is first initialized, because a Color cannot be a const.
    /// </summary>
    public static readonly Color CHARA_ACTOR_SHADOW = Util.ConvertColor(95, 95, 95, 255f);
    
    public static readonly float DEFAULT_NAME_POS = 65f;
    public static readonly float SPECIAL_NAEM_POS = 85f;
    
    public static readonly int MESSAGE_DEPHT_ACITVE = 129;
    public static readonly int SD_MESSAGE_DEPHT_ACITVE = 131;
    public static readonly int MESSAGE_DEPHT_INACTIVE = -50;

    public static readonly string TIMER_KEY_AUTO = "auto";
    public static readonly string TIMER_KEY_SKIP = "skip";

    #region general enum

    /// <summary>
    /// Members are numbered from 1, so default(BGM_MODE), which is 0, matches no name. The aliases
    /// below reuse the same four values, e.g. FADE equals CHENGE_FADE (2), so comparisons treat
    /// them as one, and ToString on such a value may give either name.
    /// </summary>
    public enum BGM_MODE
    {
        CHENGE_DEFAULT = 1,
        CHENGE_FADE,
        STOP_DEFAULT,
        STOP_FADE,

        // AdvCommand の呼び名
        CHENGE = CHENGE_DEFAULT,
        FADE = CHENGE_FADE,
        STOP = STOP_DEFAULT,
        STOP_FADE_OUT = STOP_FADE
    }

    /// <summary>
    /// Starts at 1, as BALLOON_TYPE does, so an unset field holding 0 differs from every valid
    /// type.
    /// </summary>
    public enum CHARA_TYPE
    {
        MAIN_HERO = 1,
        MAIN_CHARA,
        MOB_CHARA
    }

    public enum BALLOON_TYPE
    {
        BALLOON = 1,
        FOAM,
        RUPTURE
    }

    public enum OPTION_STATE
    {
        AUTO = 0,
        SKIP = 1,
        FULL = 2,
        LOG = 3,
        END = 4,
        OPTION = 5,
        NONE = 6,
    }

    public enum STATE
    {
        WAIT = 0,
        NEXT,
        PROCESSING,
        PROCES_AFTER,
        PRE_END,
        END
    }

    public enum VOICE_STATE
    {
        STOP = 0,
        PLAY,
        END
    }

    public enum INPUT_WAIT_STATE
    {
        DEFAULT = 0,
        EFFECT,
        PARALLEL,
    }
    #endregion

    #region COMMAND enum
    /// <summary>
    /// アドベンチャーのコマンド群
    /// </summary>
    public class COMMAND
    {
        public const string MULTPLE_DISPLAY = "multple_display";
        public const string MOVE = "move";
        public const string COLOR_FILTER = "color_filter";
        public const string HIDE = "hide";
        public const string SHADOW = "shadow";
        public const string BGM = "bgm";
        public const string FULL = "full";
        public const string BACKGROUND = "background";
        public const string LAYER = "layer";
        public const string WAIT = "wait";
        public const string ENDING = "ending";
        public const string MOVIE = "movie";
        public const string SD = "sd";
        public const string FACE_STOP = "face_stop";
        public const string FACE_CHANGE = "face_change";
    }

    /// <summary>
    /// 全画面コマンド
    /// </summary>
    public class FULL_COMMAND_PARAMETER
    {
        public const int MODE0 = 0;
        public const int MODE1 = 1;
        public const int MODE2 = 2;
    }
    #endregion
}
