/*
 * Keeps the player's option settings in the "option" column of LocalSqlite, reached through a
 * lazily created single instance. The settings cover sound flags and volumes, push and
 * notification flags, screen rotation, home background, low-spec and movie modes, story text speed
 * and live marker settings. GetDefaultData builds the full default tree on top of the base
 * defaults. Each of the four Reset methods copies a fixed group of keys from a freshly built
 * default tree through ResetValue, which saves once at the end. Typed properties wrap the base
 * getters and setters, and every volume setter is clamped to 0..1 by SetVolume.
 */
using System;

/// <summary>
/// オプションKVS
/// </summary>
public sealed class AppKvsOption : AppKvsBase
{
	#region 定数
	/// <summary>
	/// キー
	/// </summary>
	public class KEY
	{
		// BGM再生フラグ
		public static readonly string BGM = "BGM";
		// SE再生フラグ
		public static readonly string SE = "SE";
		// マスターボリューム
        public static readonly string MUSIC = "MUSIC";
		// ボイス再生フラグ
		public static readonly string VOICE = "VOICE";

		//BGM音量
		public static readonly string BGM_VOLUME = "BGM_VOLUME";
		//効果SE音量
		public static readonly string SE_VOLUME = "SE_VOLUME";
        //music音量
        public static readonly string MUSIC_VOLUME = "MUSIC_VOLUME";
		//ボイス音量
		public static readonly string VOICE_VOLUME = "VOICE_VOLUME";
		//冒険のキャラ会話時ボイス再生フラグ
		public static readonly string ADVENTURE_VOICE_FLG = "ADVENTURE_VOICE_FLG";
		//タップ音音量
		public static readonly string TAP_VOLUME = "TAP_VOLUME";
		//スキル音音量
		public static readonly string SKILL_SE_VOLUME = "SKILL_SE_VOLUME";

		//プッシュON/OFF
		public static readonly string PUSH_FLG = "PUSH_FLG";

		//回転向き保存設定値
		public static readonly string SCREEN_ROTATE_SETTING = "SCREEN_ROTATE_SETTING";
		//ホーム背景設定値
		public static readonly string HOME_BACKGROUND = "HOME_BACKGROUND";
        //カスタムメンバーで設定したホーム背景（委託マスタID）
        public static readonly string HOME_CUSTOM_BG_ID = "HOME_CUSTOM_BG";

		//低スペックモードのフラグ
		public static readonly string SPEC_FLG = "SPEC_FLG";
        //超低スペックモードのフラグ
		public static readonly string LOWEST_SPEC_FLG = "LOWEST_SPEC_FLG";
		//ムービーを流すフラグ
		public static readonly string MOVIE_FLG = "MOVIE_FLG";

		//冒険の会話速度
		public static readonly string ADVENTURE_TEXT_SPEED = "ADVENTURE_TEXT_SPEED";

		// 邂逅シンクロオンオフ表示用サークル使用フラグ
		public static readonly string USER_SYNCRO_CIRCLE = "USER_SYNCRO_CIRCLE";
		
		/// <summary>
		/// These three live keys have no default other than the ones set in GetDefaultData, are
		/// restored by ResetLive, and are read through markerSpeed, isChangeInnerColor and
		/// isUseEnjoySe.
		/// </summary>
		public static readonly string MARKER_SPEED = "MARKER_SPEED";
		public static readonly string CHANGE_INNNER_MARKER_COLOR = "CHANGE_INNNER_MARKER_COLOR";
		public static readonly string USE_ENJOY_SE = "USE_ENJOY_SE";

		//Googleアカウントでログインしているか
		public static readonly string GOOGLE_PLAY_GAME_SERVICE = "GOOGLE_PLAY_GAME_SERVICE";

        //通知OFF/ON/体力
        public static readonly string NOTIFICATION_LIFE_FLG = "NOTIFICATION_LIFE_FLG";
        //通知OFF/ON/LPコレクター
        public static readonly string NOTIFICATION_YELL_FLG = "NOTIFICATION_YELL_FLG";
        //通知OFF/ON/プリン教
        public static readonly string NOTIFICATION_PUDDING_FLG = "NOTIFICATION_PUDDING_FLG";


    }
	/// <summary>
	/// KVSカラム名
	/// </summary>
	private static readonly string OPTION_CULUM_NAME = "option";
	#endregion

	#region コンストラクタ/Singleton
    /// <summary>
    /// Created on first access to instance and cleared by Reset, so the next access builds a new
    /// object bound to LocalSqlite.Instance.
    /// </summary>
    private static AppKvsOption _instance;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	private AppKvsOption() : base(LocalSqlite.Instance, OPTION_CULUM_NAME)
	{
	}

	/// <summary>
	/// サービスインスタンスの参照取得
	/// </summary>
	public static AppKvsOption instance
	{
		// The first call constructs the object. Later calls return the same object until Reset
		// sets the field back to null.
		get
		{
			// インスタンスがnullの場合、新規セット
			if (_instance == null) _instance = new AppKvsOption();
			// インスタンス返却
			return _instance;
		}
	}
	#endregion



	/// <summary>
	/// デフォルトデータを返却
	/// </summary>
	/// <returns></returns>
	protected override TreeData GetDefaultData()
	{
		//基本情報のデータ取得
		TreeData ret = base.GetDefaultData();

		//BGM再生フラグ
		ret[KEY.BGM] = (TreeData)1;
		//SE再生フラグ
		ret[KEY.SE] = (TreeData)1;
		//ボイス再生フラグ
		ret[KEY.VOICE] = (TreeData)1;

		//BGM音量
		ret[KEY.BGM_VOLUME] = (TreeData)1f;
		//効果SE音量
		ret[KEY.SE_VOLUME] = (TreeData)1f;
		//ボイス音量
		ret[KEY.VOICE_VOLUME] = (TreeData)1f;

		//プッシュON/OFF
		ret[KEY.PUSH_FLG] = (TreeData)1;

		//画面の回転向きの保存設定値
		ret[KEY.SCREEN_ROTATE_SETTING] = (TreeData)0;

		//ホーム画面の背景
		ret[KEY.HOME_BACKGROUND] = (TreeData)0;
        // This key is stored under the string "HOME_CUSTOM_BG", not under the constant's name. Its
        // default is 1, while HOME_BACKGROUND defaults to 0.
        ret[KEY.HOME_CUSTOM_BG_ID] = (TreeData)1;

		//音量系
        ret[KEY.MUSIC_VOLUME] = (TreeData)1f;

		//スペック・ムービー系
        ret[KEY.SPEC_FLG] = (TreeData)0;
        // Both spec modes start off (0) and movie playback starts on (1). The flags are stored as
        // the integers 1 and 0 and read back through GetBool.
        ret[KEY.LOWEST_SPEC_FLG] = (TreeData)0;
        ret[KEY.MOVIE_FLG] = (TreeData)1;

        // The float literals keep these stored as floats, matching the GetFloat reads.
        ret[KEY.TAP_VOLUME] = (TreeData)1f;
        ret[KEY.SKILL_SE_VOLUME] = (TreeData)1f;

        //冒険の会話速度
        ret[KEY.ADVENTURE_TEXT_SPEED] = (TreeData)APP_DEFINE.STORY.TEXT_SPEED[APP_DEFINE.STORY.TEXT_DEFULT_SPEED];
        //冒険のキャラ会話時のボイスを流すフラグ
        ret[KEY.ADVENTURE_VOICE_FLG] = (TreeData)1;

		// 邂逅シンクロが出たかどうかの表示
		ret[KEY.USER_SYNCRO_CIRCLE] = (TreeData)0;

        // The marker speed default is a float, 0.5, unlike the integer flags around it.
        // markerSpeed reads and writes it with GetFloat and SetFloat.
        ret[KEY.MARKER_SPEED] = (TreeData)0.5f;
		ret[KEY.CHANGE_INNNER_MARKER_COLOR] = (TreeData)0;

        // Only the enjoy SE and the notification flags below start on here. The Google Play login
        // flag starts at 0.
        ret[KEY.USE_ENJOY_SE] = (TreeData)1;
		ret[KEY.GOOGLE_PLAY_GAME_SERVICE] = (TreeData)0;

        // 通知ON/OFF系
        ret[KEY.NOTIFICATION_LIFE_FLG] = (TreeData)1;
        // PUSH_FLG is set separately above. ResetNotification restores it together with these
        // three flags.
        ret[KEY.NOTIFICATION_YELL_FLG] = (TreeData)1;
        ret[KEY.NOTIFICATION_PUDDING_FLG] = (TreeData)1;

		// Any key set neither here nor in the base defaults, such as KEY.MUSIC, has no default
		// entry for the Reset methods to copy.
		return ret;
	}
	/// <summary>
	/// 通常のリセット
	/// </summary>
	public void ResetNormal()
	{
		// Only volumes, push and background keys are restored. The BGM, SE and VOICE on/off flags
		// keep their current values.
		ResetValue(new string[]{
			KEY.BGM_VOLUME,		KEY.SE_VOLUME,		KEY.VOICE_VOLUME,
            KEY.PUSH_FLG,		KEY.HOME_BACKGROUND,KEY.HOME_CUSTOM_BG_ID
		} , GetDefaultData());
	}

	/// <summary>
	/// ライブのリセット
	/// </summary>
	public void ResetLive()
	{
        // Restores the live-play group, including MARKER_SPEED back to 0.5 and both spec flags
        // back to 0.
        ResetValue(new string[]{
			KEY.MUSIC_VOLUME,		KEY.SPEC_FLG,		KEY.LOWEST_SPEC_FLG,		
			KEY.TAP_VOLUME,			KEY.SKILL_SE_VOLUME,KEY.MOVIE_FLG,
			KEY.CHANGE_INNNER_MARKER_COLOR, KEY.USER_SYNCRO_CIRCLE, KEY.USE_ENJOY_SE, KEY.MARKER_SPEED ,
		} , GetDefaultData());
	}

	/// <summary>
	/// 冒険のリセット
	/// </summary>
    public void ResetStory()
    {
        // Restores text speed to the TEXT_SPEED entry at TEXT_DEFULT_SPEED and turns story voice
        // back on.
        ResetValue(new string[] {
			KEY.ADVENTURE_TEXT_SPEED, KEY.ADVENTURE_VOICE_FLG
		} , GetDefaultData());
	}

	/// <summary>
	/// 通知のリセット
	/// </summary>
	public void ResetNotification()
	{

        // PUSH_FLG is also in ResetNormal, so either reset turns push back on.
        ResetValue(new string[] {
			KEY.PUSH_FLG,			KEY.NOTIFICATION_LIFE_FLG, KEY.NOTIFICATION_YELL_FLG, KEY.NOTIFICATION_PUDDING_FLG
		} , GetDefaultData());
	}

	/// <summary>
	/// Keys not in the list are left untouched. Each listed key must have an entry in defData,
	/// which every caller builds with GetDefaultData.
	/// </summary>
	private void ResetValue(string[] keys, AppData defData)
	{
		foreach(string key in keys)
		{
            // Passes false as the third argument so nothing is written per key. The single SaveKvs
            // below then stores the whole group at once.
            SetValue(key,defData[key],false);
		}
		
		SaveKvs();
	}

	/// <summary>
	/// デフォルト(リセット値)の取得
	/// </summary>
	/// <returns></returns>
	public TreeData GetDefaultKvsData()
	{
		// Returns the same defaults that the Reset methods copy from, without changing any stored
		// value.
		return GetDefaultData();
	}




	/// <summary>
	/// BGM音量
	/// </summary>
	public float bgmVolume
	{
		// The BGM, SE, voice, tap and skill volume getters pass float.MinValue as GetFloat's
		// second argument.
		get		{ return GetFloat(KEY.BGM_VOLUME, float.MinValue); }
		set		{ SetVolume(KEY.BGM_VOLUME, value); }
	}

	/// <summary>
	/// SE音量
	/// </summary>
	public float seVolume
	{
		get		{ return GetFloat(KEY.SE_VOLUME, float.MinValue); }
		set		{ SetVolume(KEY.SE_VOLUME, value); }
	}

	/// <summary>
	/// music音量
	/// </summary>
	public float musicVolume
	{
        // Unlike the other volume getters, this one passes 1f as GetFloat's second argument.
        get { return GetFloat(KEY.MUSIC_VOLUME, 1f); }
		set		{ SetVolume(KEY.MUSIC_VOLUME, value); }
	}
	
	/// <summary>
	/// ボイス音量
	/// </summary>
	public float voiceVolume
	{
		get		{ return GetFloat(KEY.VOICE_VOLUME, float.MinValue); }
		set		{ SetVolume(KEY.VOICE_VOLUME, value); }
	}

	/// <summary>
	/// 冒険のキャラ会話ボイス再生フラグ
	/// </summary>
	public bool isAdventurePlayVoice
	{
		// Passes false as GetBool's second argument, as every bool property in this class does.
		get { return GetBool(KEY.ADVENTURE_VOICE_FLG, false); }
		set { SetBool(KEY.ADVENTURE_VOICE_FLG, value); }
	}

	/// <summary>
	/// ライブタップ音音量
	/// </summary>
	public float tapVolume
	{
		get { return GetFloat(KEY.TAP_VOLUME, float.MinValue); }
		set { SetVolume(KEY.TAP_VOLUME, value); }
	}

	/// <summary>
	/// ライブスキル音音量
	/// </summary>
	public float skillSeVolume
	{
		get { return GetFloat(KEY.SKILL_SE_VOLUME, float.MinValue); }
		set { SetVolume(KEY.SKILL_SE_VOLUME, value); }
	}

	/// <summary>
	/// プッシュ通知ONか
	/// </summary>
	public bool isPushOn
	{
		get	{ return GetBool(KEY.PUSH_FLG, false); }
		set	{ SetBool(KEY.PUSH_FLG, value); }
	}

	/// <summary>
	/// 回転の向き
	/// </summary>
	public APP_DEFINE.ROTATE_SETTING rotateSetting
	{
		// Enum.ToObject does not check the number, so a stored int that matches no ROTATE_SETTING
		// member comes back as an unnamed enum value.
		get { return (APP_DEFINE.ROTATE_SETTING)Enum.ToObject(typeof(APP_DEFINE.ROTATE_SETTING),GetInt(KEY.SCREEN_ROTATE_SETTING, int.MinValue)); }
		// Besides storing the value, the setter applies the rotation at once through
		// APP_DEFINE.SetScreenRotate.
		set { SetInt(KEY.SCREEN_ROTATE_SETTING, (int)value);APP_DEFINE.SetScreenRotate(value);}
	}

	/// <summary>
	/// ホーム画面背景
	/// </summary>
	public APP_DEFINE.HOME_BACKGROUND homeBackgroundSetting
	{
		// Converted the same way as rotateSetting. The setter only stores the value and applies
		// nothing.
		get { return (APP_DEFINE.HOME_BACKGROUND)Enum.ToObject(typeof(APP_DEFINE.HOME_BACKGROUND),GetInt(KEY.HOME_BACKGROUND, int.MinValue)); }
		set { SetInt(KEY.HOME_BACKGROUND, (int)value);}
	}

    /// <summary>
    /// Plain int access to the custom background key. No range check is made on get or set.
    /// </summary>
    public int HomeCustomBgId
    {
        get { return GetInt(KEY.HOME_CUSTOM_BG_ID, int.MinValue); }
        set { SetInt(KEY.HOME_CUSTOM_BG_ID, value); }
    }
    

	/// <summary>
	/// 低スペックモードか
	/// </summary>
	public bool isLowSpeckMode
	{
		get { return GetBool(KEY.SPEC_FLG, false); }
		set { SetBool(KEY.SPEC_FLG, value); }
	}
	/// <summary>
	/// 超低スペックモードか
	/// </summary>
	public bool isLowestSpeckMode
	{
		get { return GetBool(KEY.LOWEST_SPEC_FLG, false); }
		set { SetBool(KEY.LOWEST_SPEC_FLG, value); }
	}
	/// <summary>
	/// ムービーを流すか
	/// </summary>
	public bool isPlayMovie
	{
		get { return GetBool(KEY.MOVIE_FLG, false); }
		set { SetBool(KEY.MOVIE_FLG, value); }
	}
	
	/// <summary>
	/// テキストの速度
	/// </summary>
    public int textSpeedVolume
    {
        // The value is stored as an int, and its default comes from the
        // APP_DEFINE.STORY.TEXT_SPEED table.
        get { return GetInt(KEY.ADVENTURE_TEXT_SPEED, int.MinValue); }
        set { SetInt(KEY.ADVENTURE_TEXT_SPEED, value); }
    }

	/// <summary>
	/// 邂逅シンクロ表示バランス用
	/// </summary>
	public bool isUserSyncroCircle
	{
		get { return GetBool(KEY.USER_SYNCRO_CIRCLE, false); }
		set { SetBool(KEY.USER_SYNCRO_CIRCLE, value); }
	}
	
	/// <summary>
	/// マーカーの速度
	/// </summary>
    public float markerSpeed
    {
		get { return GetFloat(KEY.MARKER_SPEED, float.MinValue); }
        // Goes straight to SetFloat, so unlike the volume properties the value is not clamped.
        set { SetFloat(KEY.MARKER_SPEED, value); }
    }

	/// <summary>
	/// マーカーの色を変更するか
	/// </summary>
	public bool isChangeInnerColor
	{
		get { return GetBool(KEY.CHANGE_INNNER_MARKER_COLOR, false); }
		set { SetBool(KEY.CHANGE_INNNER_MARKER_COLOR, value); }
	}
	
	/// <summary>
	/// 楽しむ場合のSE
	/// </summary>
	public bool isUseEnjoySe
	{
		get { return GetBool(KEY.USE_ENJOY_SE, false); }
		set { SetBool(KEY.USE_ENJOY_SE, value); }
	}

	/// <summary>
	/// Googleアカウントでログイン中か
	/// </summary>
	public bool isGooglePlayLogin
	{
		get { return GetBool(KEY.GOOGLE_PLAY_GAME_SERVICE, false); }
		set { SetBool(KEY.GOOGLE_PLAY_GAME_SERVICE, value); }
	}

    /// <summary>
    /// 体力回復通知ON/OFF
    /// </summary>
    public bool useNotificationLife
    {
        get { return GetBool(KEY.NOTIFICATION_LIFE_FLG, false); }
        set { SetBool(KEY.NOTIFICATION_LIFE_FLG, value); }
    }

    /// <summary>
    /// LPコレクター値回復通知ON/OFF
    /// </summary>
    public bool useNotificationYell
    {
        get { return GetBool(KEY.NOTIFICATION_YELL_FLG, false); }
        set { SetBool(KEY.NOTIFICATION_YELL_FLG, value); }
    }

    /// <summary>
    /// プリンを食べてない時通知ON/OFF
    /// </summary>
    public bool useNotificationPudding
    {
        get { return GetBool(KEY.NOTIFICATION_PUDDING_FLG, false); }
        set { SetBool(KEY.NOTIFICATION_PUDDING_FLG, value); }
    }
    

    /// <summary>
    /// 音量のセット（Volume音量：0f ~ 1f）
    /// </summary>
    private void SetVolume(string key , float val , bool isAutoSave = true)
    {
        // Clamps the value into 0..1 before storing: 1.3 becomes 1f and -0.2 becomes 0f, while 0.4
        // is kept as is.
        if(val < 0) val = 0f;
        if(val > 1) val = 1f;

        // The property setters rely on isAutoSave's default of true, unlike ResetValue, which
        // defers saving.
        SetFloat(key , val, isAutoSave);
    }
    
    // -------------------------------------------------------

    public override void Reset()
    {
        // Only drops the cached instance, so the next access to instance rebuilds it from storage.
        _instance = null;
    }
}
