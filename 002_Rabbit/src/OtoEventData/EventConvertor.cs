using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace OtoEventData {
	//----------------------------------------------------------------------------
	// public types.
	//----------------------------------------------------------------------------
	public enum EVENT_TYPE : int{
		/// <summary>
		/// Values are written into chart data, so existing numbers must not change. 0 is the
		/// default for an unset field.
		/// </summary>
		INVALID				= 0,	//	不正な値
		SET_TEMPO			= 1, 	//	テンポ情報
		TAP_NOTE			= 2, 	//	通常Tap音符
		SUSTAINED_NOTE 		= 3,	//	通常長押し音符
		FLICK_NOTE_A		= 4,	//	通常Flick音符
		SUSTAINED_FLICK		= 5,	//	通常長押しFlick,	
    	/// <summary>
    	/// Direction-neutral slide. The directional forms use 61 and 62, outside the 1 to 21 run,
    	/// so new types below 20 cannot collide with them.
    	/// </summary>
    	SLIDE				= 6,	//	スライド(右左共通)
		SLIDE_LEFT			= 61,	//	左向きスライド
		SLIDE_RIGHT			= 62,	//	右向きスライド
		DRUM				= 7,	//　ドラム音符
		ATTRIBUTE_RED		= 10,	//	ぷりん
		ATTRIBUTE_BLUE		= 11,	//	ハレブルー
		ATTRIBUTE_GREEN		= 12,	//	ハレグリ
		PERIOD_FEVER		= 13,	//　フィーバータイム(スペシャルを出す期間)
		TEMPO_MAPPING       = 14,   //  テンポ緩急
		END_OF_SEQUENCE		= 20,	//	シーケンスの終わり
		FADE_OUT_SCREEN		= 21	//　フェードアウト
	};
    
    /// <summary>
    /// This struct hides System.TimeSpan inside this namespace even though System is imported.
    /// Qualify the name if the system type is wanted here.
    /// </summary>
    [Serializable]
    public struct  TimeSpan {
   		/// <summary>
   		/// Per this field's own note, -1 marks a note that could not be woken from data but still
   		/// counts toward the note total.
   		/// </summary>
   		public int from;//返却値-1はデータとしてawakeできなかった音符。一応球数としてはカウント
        public int to;
    };

	//	個々のイベントデータは、
	//	・タイミング（ティック値）
	//	・ある程度の配置情報
	//	・速度（テンポからの）
	//	を持っておくのが良いだろう
    [Serializable]
	public struct SetTempoEvent {
		public EVENT_TYPE  	type;
		public 	   TimeSpan spans;						//	この値を拍単位でユニークにする
		/// <summary>
		/// With 480 ticks per quarter and 500000 µs per quarter, one tick is 500000 / 480 ≈ 1041.7
		/// µs.
		/// </summary>
		public int    		ticksPerQuarterNote;		//	4分音符を何ティックにするか(はdivisionで設定された値)
		/// <summary>
		/// Same unit as a MIDI tempo. 500000 µs per quarter gives 60000000 / 500000 = 120 BPM.
		/// </summary>
		public int			microsecPerQuarterNote;		//	4分音符を何マイクロ秒にするか(テンポに対応)
		public int			timeSignatureNumerator;		//	拍子第１引数
		public int			timeSignatureDenominator;	//	拍子第２引数	
	};

    /// <summary>
    /// Marked Serializable for binary and XML serialization. Renaming or retyping a field breaks
    /// data that was already saved.
    /// </summary>
    [Serializable]
    public struct EventSequence {
		public int					clockFrequency;		//	クロック周波数
		public int					clockOffset;		//	クロックオフセット
		public SetTempoEvent[]		tempoMap;			//	テンポマップ
		public Event[]				events;				//	イベント群
	};
}
