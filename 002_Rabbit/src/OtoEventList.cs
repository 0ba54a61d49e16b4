/*
 * Converts a tick-based event sequence into sample-timed stage events and hands them to markers
 * and timelines as stage time advances. ReadEventSequence builds the note list, converts flick,
 * long and slide notes when a skill calls for it, and appends a termination event. ReadCommonEvent
 * then builds the attribute, fever and beat lists, adding its periods to the list that
 * ReadEventSequence creates. During play, ProcessEvent moves upcoming entries through three
 * cursors into a reusable ongoing list and retires them as their times pass, setting IsFinished on
 * a termination or fade-out event.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OtoEventList{

	bool _isFinished;

	/**
	 * 終了判定プロパティ
	 */
	public bool IsFinished{
		protected set{
			AppDebug.Log("isFinished:"+value);
			_isFinished = value;
		}
		get{
			return _isFinished;
		}
	}

	/**
	 * サンプリングレート
	 */
	public int SampleRate {
		get;
		protected set;
	}

	/**
	 * ステージのテンポ
	 */
	public OtoTempo InitialTempo {
		get;
		protected set;
	}

	/**
	 * 必須ノーツ数
	 */
	public int NumEssentialNotes {
		get;
		protected set;
	}

	/**
	 * フィニッシュノーツ
	 */
	public OtoNoteEvent FinalNote {
		get;
		protected set;
	}

	/** ステージの終了時間 */
	public int endTime {
		get;
		protected set;
	}

	/** フィーバータイム開始時間 */
	public int feverStart {
		get;
		protected set;
	}

	/** フィーバータイム終了時間 */
	public int feverEnd {
		get;
		protected set;
	}


	public List<OtoEvent> getEvents{
		get{
			return _events;
		}
	}
	public List<OtoPeriodEvent> getPeriodEvents{
		get{
			return _periodEvents;
		}
	}
	public List<OtoTimingEvent> getTimingEvents{
		get{
			return _timingEvents;
		}
	}




	protected List<OtoEvent> _events;
	protected List<OtoPeriodEvent> _periodEvents;
	protected List<OtoTimingEvent> _timingEvents;
	protected List<int> _playedSamples;
	/// <summary>
	/// Each cursor is the index of the first entry in its list not yet handed out.
	/// ProcessEventFirst only moves them forward.
	/// </summary>
	protected int _nextEventIndex;
	protected int _nextPeriodEventIndex;
	protected int _nextTimingEventIndex;
	/// <summary>
	/// Holds entries that have been handed out but not yet retired. Retired slots become null and
	/// are reused before the list grows, so an entry's index here says nothing about its time.
	/// </summary>
	protected List<OtoEvent> _ongoingEvents;
	/// <summary>
	/// Holds the tempo from the last ReadEventSequence call, which CreateMapForJudgeWide uses to
	/// convert ticks to samples.
	/// </summary>
	OtoTempo eventSequenceTempo;
	/// <summary>
	/// Holds the beatNum of the last period event that ProcessEventFirst examined; it is passed to
	/// BeatTempoGimic together with the timing cursor.
	/// </summary>
	int nextPeriodBeatCount;
	/**
	 * コンストラクタ
	 * @param	sampleRate	サンプリングレート(Hz)
	 */
	public OtoEventList(int sampleRate, int ongoingEventsCapacity) {
		SampleRate = sampleRate;
		_ongoingEvents = new List<OtoEvent>(ongoingEventsCapacity);
		// Reset clears _ongoingEvents, so the list must be created before Reset is called.
		Reset();
	}

	/**
	 * リセットする
	 */
	public void Reset()
	{
		// Only the note cursor is rewound here; the period and timing cursors keep their values.
		_nextEventIndex = 0;
		IsFinished = false;
		_ongoingEvents.Clear();
	}

	/**
	 * 指定時刻のテンポを返す
	 * @param	time	指定時刻(サンプル)
	 * @return	指定時刻のテンポ
	 */
	public OtoTempo Tempo(int time) {
		// The time argument is ignored, so the whole stage uses the tempo built from the first
		// tempo-map entry.
		return InitialTempo;
	}

	/**
	 * 終了判定を行うノートを検索する
	 * @param	time	検索開始時刻(サンプル)
	 */
	public void Seek(int time) {
		// The note cursor restarts at zero and skips every event that starts before time, which
		// relies on _events being sorted by start. The period and timing cursors continue from
		// where they are and only move forward.
		_nextEventIndex = 0;
		for (int i = _nextEventIndex; i < _events.Count; ++i) {
			OtoEvent ev = _events[i];
			int evFr = ev.Spans.From;
			if (!(evFr < time)) break;
			_nextEventIndex++;
		}

		for (int i = _nextPeriodEventIndex; i < _periodEvents.Count; ++i) {
			OtoPeriodEvent ev = _periodEvents[i];
			int evFr = ev.Spans.From;
			if (!(evFr < time)) break;
			_nextPeriodEventIndex++;
		}

		for (int i = _nextTimingEventIndex; i < _timingEvents.Count; ++i) {
			OtoTimingEvent ev = _timingEvents[i];
			int evFr = ev.Spans.From;
			if (!(evFr < time)) break;
			_nextTimingEventIndex++;
		}
	}

	/**
	 * 現在がフィーバータイム中かどうか
	 */
	public bool IsInFever(int time)
	{
		// Both ends are inclusive. With feverStart 1000 and feverEnd 2000, a time of 2000 is in
		// fever and 2001 is not.
		return feverStart <= time && !(time>feverEnd);
	}

	public  bool IsFeverStopTime(int time)
	{
		// This is true from 48000 samples before feverEnd onward, including any time after
		// feverEnd, and feverStart is not checked.
		return time >= feverEnd-48000;
	}


	/** コンテンツ側で作ったSequenceを変換する */
	public void ReadEventSequence(OtoEventData.EventSequence sequence, OtoStageConf conf)
	{

		IsFinished = false;
		// Only the first tempo-map entry is read, so every tick position is converted with that
		// one tempo.
		OtoEventData.SetTempoEvent setTempo = sequence.tempoMap[0];
		OtoTempo tempo = OtoTempo.CreateOtoTempo(SampleRate, setTempo.ticksPerQuarterNote, setTempo.microsecPerQuarterNote
																	  , setTempo.timeSignatureNumerator, setTempo.timeSignatureDenominator);
		InitialTempo = tempo;
		eventSequenceTempo = tempo;	// EventSequenceで扱うテンポ
		NumEssentialNotes = 0;		// 必須ノーツ数
		FinalNote = null;
		_events = new List<OtoEvent>();		// イベント一覧
		_periodEvents = new List<OtoPeriodEvent>();		// ピリオドイベント
		_timingEvents = new List<OtoTimingEvent>();	// タイミングイベント
		_playedSamples = new List<int>();	// サウンドイベントリスト

		OtoEvent otoEvent;
		OtoTapNoteEvent tapNoteEvent;
		List<OtoSlideNoteEvent> slideNoteList	// スライド音符リスト
			               = new List<OtoSlideNoteEvent>();
		List<OtoSlideEventItem> slideEventItemList	// スライド音符用のアイテム格納リスト
			= new List<OtoSlideEventItem>();

		/** フリック音元のマーカーをノーマルにする */
		bool isFlick = CheckToNormalMarker(conf.SkillList, OtoEventData.EVENT_TYPE.FLICK_NOTE_A);
		/** ロング音符のマーカーをノーマルにする */
		bool isLong = CheckToNormalMarker(conf.SkillList, OtoEventData.EVENT_TYPE.SUSTAINED_NOTE);
		/** スライド音符のマーカーをノーマルにする */
		bool isSlide = CheckToNormalMarker(conf.SkillList, OtoEventData.EVENT_TYPE.SLIDE);
		// Each flag is true when any equipped skill turns that note kind into plain taps. A true
		// isFlick strips the flick from every flick-type note below.
		AppDebug.Log(":isFlick="+isFlick+", isLongTap="+isLong+", isSlideTap="+isSlide);

		for (int i=0; i<sequence.events.Length; ++i) {
			OtoEventData.Event ev = sequence.events[i];
			// Tick positions become sample positions, and both values are truncated to int.
			int from = (int)tempo.Ticks2Samples(ev.spans.from);
			int to = (int)tempo.Ticks2Samples(ev.spans.to);
			switch (ev.type) {

				case OtoEventData.EVENT_TYPE.TAP_NOTE:
				case OtoEventData.EVENT_TYPE.FLICK_NOTE_A:
				    // An A-flick keeps its flick only when no skill converts flicks, and a
				    // TAP_NOTE never gets one.
				    bool fFlick = (!isFlick && ev.type == OtoEventData.EVENT_TYPE.FLICK_NOTE_A);
					tapNoteEvent = this.MakeTapNoteEvent(ev.lineNum, fFlick, from, to, conf);
					otoEvent = tapNoteEvent;
					// FinalNote is only provisional here; the pass after the lists are built picks
					// the note that ends last.
					FinalNote = tapNoteEvent;
					++NumEssentialNotes;
					break;

				case OtoEventData.EVENT_TYPE.SUSTAINED_NOTE:
				case OtoEventData.EVENT_TYPE.SUSTAINED_FLICK:
					// With a long-note skill, the hold becomes a tap at its start, added directly,
					// and a tap at its end, which can still be a flick. Either way the hold counts
					// as two essential notes.
					if (isLong) {
						tapNoteEvent = this.MakeTapNoteEvent(ev.lineNum, false, from, from, conf);
						this._events.Add(tapNoteEvent);
						bool fFlick2 = (!isFlick && ev.type == OtoEventData.EVENT_TYPE.SUSTAINED_FLICK);
						tapNoteEvent = this.MakeTapNoteEvent(ev.lineNum, fFlick2, to, to, conf);
						otoEvent = tapNoteEvent;
						FinalNote = tapNoteEvent;
						NumEssentialNotes+=2;
					} else {
						// Without conversion, the hold stays one tap event spanning from to to,
						// and no item roll is made for it.
						tapNoteEvent = new OtoTapNoteEvent(from, to);
						tapNoteEvent.lineNumber = ev.lineNum;
						tapNoteEvent.isFlick = (!isFlick && ev.type == OtoEventData.EVENT_TYPE.SUSTAINED_FLICK);
						otoEvent = tapNoteEvent;
						FinalNote = tapNoteEvent;
						NumEssentialNotes+=2;
					}
					break;

				case OtoEventData.EVENT_TYPE.SLIDE:
					// スライドリストに追加
					OtoSlideNoteEvent slideEvent = new OtoSlideNoteEvent(from, to);
					// Slides are held back until their left and right steps have been attached, so
					// otoEvent stays null and the slides are added after the loop.
					slideEvent.lineNumber = ev.lineNum;
					slideEvent.prevMoveNum = ev.lineNum;
					FinalNote = slideEvent;
					slideNoteList.Add(slideEvent);
					otoEvent = null;
					NumEssentialNotes+=2;
					break;

				// スライド左右イベントの場合はスライドリストにアイテムを格納する
				case OtoEventData.EVENT_TYPE.SLIDE_LEFT:
				case OtoEventData.EVENT_TYPE.SLIDE_RIGHT:
					// Each step counts as one essential note, even if no slide on its line turns
					// out to contain it.
					OtoSlideEventItem slideItem = new OtoSlideEventItem(from, ev.lineNum);
					slideItem.eventType = ev.type;
					slideEventItemList.Add(slideItem);
					otoEvent = null;
					NumEssentialNotes++;
					break;

				case OtoEventData.EVENT_TYPE.END_OF_SEQUENCE:
					otoEvent = null;
					break;

				default:
					otoEvent = null;
					break;
			}
			if (otoEvent != null) {
				_events.Add(otoEvent);
			}
		}
		// A step at time t attaches to every slide on the same line whose span strictly contains
		// t: a left step adds -1 and a right step adds +1. For a slide from 1000 to 5000, steps at
		// exactly 1000 or 5000 are not attached.
		for (int i=0; i<slideEventItemList.Count; ++i) {
			OtoSlideEventItem itm = slideEventItemList[i];
			for (int j=0; j<slideNoteList.Count; ++j) {
				OtoTimeSpan span = slideNoteList[j].Spans;
				int t = itm.span.From;
				if (itm.lineNumber == slideNoteList[j].lineNumber && span.From < t && t < span.To ) {
					switch (itm.eventType) {
						case OtoEventData.EVENT_TYPE.SLIDE_LEFT:
							slideNoteList[j].AddSlideEvent(t, -1);
							break;

						case OtoEventData.EVENT_TYPE.SLIDE_RIGHT:
							slideNoteList[j].AddSlideEvent(t, 1);
							break;
					}
				}
			}
		}
		for (int i=0; i<slideNoteList.Count; ++i) {
			OtoSlideNoteEvent se = slideNoteList[i];



			// A converted slide becomes a tap at its start line and a tap at the line of its last
			// step. A slide with no step items uses its start line for both taps.
			if (isSlide)
			{
				tapNoteEvent = this.MakeTapNoteEvent(se.lineNumber, false, se.Spans.From, se.Spans.From, conf);
				this._events.Add(tapNoteEvent);

				int lastLineNumber = se.slideItems.Count > 0 ? se.slideItems[se.slideItems.Count-1].lineNumber : se.lineNumber;
				tapNoteEvent = this.MakeTapNoteEvent(lastLineNumber, false, se.Spans.To, se.Spans.To, conf);
				if (FinalNote == se) FinalNote = tapNoteEvent;
				this._events.Add(tapNoteEvent);
			} else
			{
				// Without conversion, the slide object itself goes into the note list, carrying
				// its attached steps.
				this._events.Add(se);
			}
		}

		// Any note that ends later than the current FinalNote replaces it, and on equal end times
		// the earlier-listed note stays.
		for (int i=0; i<_events.Count; ++i) {
			OtoNoteEvent ne = _events[i] as OtoNoteEvent;
			if (ne != null && (FinalNote == null || FinalNote.Spans.To < ne.Spans.To)) FinalNote = ne;
		}
		// The stage ends two quarter notes after the final note's end; for example, at 480 ticks
		// per quarter, 960 ticks are converted to samples and added.
		this.endTime = FinalNote.Spans.To + (int)tempo.Ticks2Samples(tempo.TicksPerQuarterNote * 2);
		otoEvent = new OtoStageTerminationEvent(endTime);
		_events.Add(otoEvent);
		// Converted taps and slides were appended out of order, so the list is sorted by start
		// time, which Seek and ProcessEventFirst rely on.
		_events.Sort((OtoEvent x, OtoEvent y) => {
			return x.Spans.From - y.Spans.From;
		});
	}

	/// <summary>
	/// For each A-flick, finds the first later tap note on the same line in sequence order. If that
	/// tap ends less than 500 ticks after the flick ends, the tap's end time in samples is added to
	/// that line's list. It uses the tempo stored by ReadEventSequence, which must run first, and
	/// line numbers must be 0 to 3.
	/// </summary>
	public Dictionary<int, List<int>> CreateMapForJudgeWide(OtoEventData.EventSequence sequence)
	{
		var dic = new Dictionary<int, List<int>>()
		{
			{0, new List<int>()},
			{1, new List<int>()},
			{2, new List<int>()},
			{3, new List<int>()},
		};

		for (int i=0; i<sequence.events.Length; ++i) {
			OtoEventData.Event evFlick = sequence.events[i];
			if(evFlick.type != OtoEventData.EVENT_TYPE.FLICK_NOTE_A) continue;
			for(int j=i+1;j<sequence.events.Length;j++)
			{
				OtoEventData.Event evTap = sequence.events[j];
				if(evFlick.lineNum != evTap.lineNum) continue;
				if(evTap.type != OtoEventData.EVENT_TYPE.TAP_NOTE) continue;

				// For example, a flick ending at tick 1000 and a tap ending at tick 1400 give a
				// span of 400, so the tap's time is recorded.
				int flickToTick = evFlick.spans.to;
				int tapToTick = evTap.spans.to;
				int spanTick  = tapToTick-flickToTick;
				//フリック再定義がいるかチェック
				if(spanTick < 500)
				{
					int tapToTime = (int)eventSequenceTempo.Ticks2Samples(tapToTick);
					dic[evTap.lineNum].Add(tapToTime);
				}
				// Only the first same-line tap after the flick is checked, whether or not it is
				// close enough.
				break;
			}
		}
		return dic;
	}

	/** マーカー変化を判定する */
	bool CheckToNormalMarker(List<MstSkillData> assistItemList, OtoEventData.EVENT_TYPE eventType)
	{
		// A null or empty skill list never converts anything.
		if (assistItemList == null)
		{
			return false;
		}
		
		// Returns true at the first skill whose main effect covers the given kind. ALL_TO_NORMAL
		// covers every handled kind except TAP_NOTE, which returns false straight away.
		foreach (var assistData in assistItemList)
		{
			switch (eventType)
			{
				case OtoEventData.EVENT_TYPE.TAP_NOTE:
					return false;
				
				case OtoEventData.EVENT_TYPE.FLICK_NOTE_A:
					if (assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.ALL_TO_NORMAL
						|| assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.FLICK_TO_NORMAL)
					{
						return true;
					}
					break;

				// スライドノーツからノーマルに置き換え
				case OtoEventData.EVENT_TYPE.SLIDE:
				case OtoEventData.EVENT_TYPE.SLIDE_LEFT:
				case OtoEventData.EVENT_TYPE.SLIDE_RIGHT:
					if (assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.ALL_TO_NORMAL
						|| assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.LONG_SLIDE_TO_NORMAL
						|| assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.SLIDE_TO_NORMAL)
					{
						AppDebug.Log("slide->tap:"+eventType);
						return true;
					}
					break;

				case OtoEventData.EVENT_TYPE.SUSTAINED_NOTE:
				case OtoEventData.EVENT_TYPE.SUSTAINED_FLICK:
					if (assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.ALL_TO_NORMAL
						|| assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.LONG_SLIDE_TO_NORMAL
						|| assistData.mainEffect.effectType == MstSkillData.EFFECT_TYPE.LONG_TO_NORMAL)
					{
						AppDebug.Log("long->tap:"+eventType);
						return true;
					}
					break;
			}
		}
		return false;
	}

	/** ノーツを作成する */
	private OtoTapNoteEvent MakeTapNoteEvent(int lineNum, bool isFlick, int from, int to, OtoStageConf conf)
	{
		OtoTapNoteEvent tapNoteEvent;
		tapNoteEvent = new OtoTapNoteEvent(from);
		tapNoteEvent.lineNumber = lineNum;
		tapNoteEvent.isFlick = isFlick;
		tapNoteEvent.eventItemType = OtoEvent.EVENT_ITEM_TYPE.NONE;
		// Flick taps never carry items.
		if (!tapNoteEvent.isFlick) {
			if (conf.colorItemProbability > 0) {
				// Random.Range(0, 1000) returns a value from 0 to 999 and the probability is in
				// tenths of a percent, so p succeeds in p out of 1000 rolls. For example, p=10 gives 1%.
				int rand = UnityEngine.Random.Range(0, 1000);
				if (rand < conf.colorItemProbability) {
					tapNoteEvent.eventItemType = OtoEvent.EVENT_ITEM_TYPE.COLOR_ITEM;
				}
			}
			// A successful drop roll replaces any colour item won above.
			if (conf.dropDataList != null && conf.dropDataList.Length > 0) {
				int ratio = 0;
				int rand = UnityEngine.Random.Range(0, 100);
				// The ratios add up as the loop goes, and a roll matches when it is at or below
				// the running total. With ratios {10, 20}, rolls 0 to 10 give item 0, rolls 11 to
				// 30 give item 1, and higher rolls give nothing.
				for (int i=0; i<conf.dropDataList.Length; ++i) {
					ratio += conf.dropDataList[i].dropItemRatio;
					if (0 <= rand && rand <= ratio) {
						tapNoteEvent.eventItemType = OtoEvent.EVENT_ITEM_TYPE.ID_ITEM;
						tapNoteEvent.itemIndex = i;
						tapNoteEvent.itemId = conf.dropDataList[i].dropItemId;
						break;
					}
				}
			}
		}
		return tapNoteEvent;
	}

	public void ReadCommonEvent(OtoEventData.EventSequence sequence)
	{
		// Timing events are rebuilt here, but period events are appended to the list that
		// ReadEventSequence created, so ReadEventSequence must run first.
		_timingEvents = new List<OtoTimingEvent>();
		// A sequence with no events leaves the timing list empty and sets no tempo.
		if (sequence.events == null) return;

		OtoEventData.SetTempoEvent setTempo = sequence.tempoMap[0];
		OtoTempo tempo = OtoTempo.CreateOtoTempo(SampleRate, setTempo.ticksPerQuarterNote, setTempo.microsecPerQuarterNote
																													  , setTempo.timeSignatureNumerator, setTempo.timeSignatureDenominator);
		InitialTempo = tempo;

		// eventsをtickで昇順ソートしておく
		List<OtoEventData.Event> events = new List<OtoEventData.Event>();
		int i;
		for(i=0;i<sequence.events.Length;i++)
			events.Add(sequence.events[i]);
		// The events are sorted by start so that each period's beatNum counts only the beats read
		// before it.
		events.Sort((OtoEventData.Event x, OtoEventData.Event y) => {
			return x.spans.from - y.spans.from;
		});

		bool isConvertPeriod = false;
		OtoPeriodEvent.EVENT_TYPE convertPeriodType = OtoPeriodEvent.EVENT_TYPE.NONE;
		//強制属性チェック
		OtoAttribute.ATTRIB attr = MusicInterface.Instance.forceAttribute;
		// A forced attribute replaces every attribute period with a single period in the forced
		// colour.
		switch(attr)
		{
		case OtoAttribute.ATTRIB.RED:
			isConvertPeriod = true;
			convertPeriodType = OtoPeriodEvent.EVENT_TYPE.RED;
			break;
		case OtoAttribute.ATTRIB.BLUE:
			isConvertPeriod = true;
			convertPeriodType = OtoPeriodEvent.EVENT_TYPE.BLUE;
			break;
		case OtoAttribute.ATTRIB.GREEN:
			isConvertPeriod = true;
			convertPeriodType = OtoPeriodEvent.EVENT_TYPE.GREEN;
			break;

		}
		// The bounds start at the extremes so that the first attribute event sets both of them.
		// The merged period runs from the earliest start to the latest end.
		int convertMinTime = int.MaxValue;
		int convertMaxTime = int.MinValue;
		foreach (OtoEventData.Event ev in events)
		{
			int from = (int)tempo.Ticks2Samples(ev.spans.from);
			int to = (int)tempo.Ticks2Samples(ev.spans.to);
			var isAttributePeriodChange = (ev.type == OtoEventData.EVENT_TYPE.ATTRIBUTE_RED
				|| ev.type == OtoEventData.EVENT_TYPE.ATTRIBUTE_BLUE
				|| ev.type == OtoEventData.EVENT_TYPE.ATTRIBUTE_GREEN);
			if(isConvertPeriod && isAttributePeriodChange)
			{
				if(convertMinTime > from) convertMinTime = from;
				if(convertMaxTime < to ) convertMaxTime = to;
			}else
			{
				OtoPeriodEvent periodEvent;
				switch (ev.type)
				{
					case OtoEventData.EVENT_TYPE.ATTRIBUTE_RED:
							periodEvent = new OtoPeriodEvent(OtoPeriodEvent.EVENT_TYPE.RED, from, to);
							break;
					
					case OtoEventData.EVENT_TYPE.ATTRIBUTE_BLUE:
						periodEvent = new OtoPeriodEvent(OtoPeriodEvent.EVENT_TYPE.BLUE, from, to);
						break;
					
					case OtoEventData.EVENT_TYPE.ATTRIBUTE_GREEN:
						periodEvent = new OtoPeriodEvent(OtoPeriodEvent.EVENT_TYPE.GREEN, from, to);
						break;
					// If there are several fever periods, the last one in tick order sets the
					// fever window.
					case OtoEventData.EVENT_TYPE.PERIOD_FEVER:
						periodEvent = new OtoPeriodEvent(OtoPeriodEvent.EVENT_TYPE.FEVER, from, to);
						feverStart = periodEvent.Spans.From;
						feverEnd = periodEvent.Spans.To;
						break;
					case OtoEventData.EVENT_TYPE.END_OF_SEQUENCE:
						periodEvent = null;
						break;
					// Every event type not handled above counts as a beat timing event.
					default:
						OtoTimingEvent evt = new OtoTimingEvent(from, to);
						this._timingEvents.Add(evt);
						periodEvent = null;
						break;
				}
				if (periodEvent != null)
				{
					// beatNum is the number of timing events read so far; a period that comes
					// after three beats gets 3.
					periodEvent.beatNum = this._timingEvents.Count;
					this._periodEvents.Add(periodEvent);
				}
			}
		}
		if(isConvertPeriod)
		{
			var periodEvent = new OtoPeriodEvent(convertPeriodType, convertMinTime, convertMaxTime);
			// The merged period is added after all events have been read, so it gets the total
			// beat count.
			periodEvent.beatNum = this._timingEvents.Count;
			this._periodEvents.Add(periodEvent);
		}

		_periodEvents.Sort((OtoPeriodEvent x, OtoPeriodEvent y) => {
			return x.Spans.From - y.Spans.From;
		});
		_timingEvents.Sort((OtoTimingEvent x, OtoTimingEvent y) => {
			return x.Spans.From - y.Spans.From;
		});
	}

	/**
	 * ステージ開始前に効果処理をする
	 */
	public void ProcessPrePeriodEvent(OtoMarkerManager markerManager)
	{
		// Applies the first period's colour to the stage and the marker manager before play
		// starts. The period cursor is not moved here, so ProcessEventFirst still handles this
		// period once play passes its start.
		if(this._periodEvents.Count >0)
		{
			switch(this._periodEvents[0].eventType)
			{
			case OtoPeriodEvent.EVENT_TYPE.RED:
				OtoStage.Instance.ChangeAttribute(OtoAttribute.ATTRIB.RED);
				break;
			case OtoPeriodEvent.EVENT_TYPE.BLUE:
				OtoStage.Instance.ChangeAttribute(OtoAttribute.ATTRIB.BLUE);
				break;
			case OtoPeriodEvent.EVENT_TYPE.GREEN:
				OtoStage.Instance.ChangeAttribute(OtoAttribute.ATTRIB.GREEN);
				break;
			}
		}

		if(_periodEvents.Count > 0)
		{
			//ヒントマーカーの色変更イベント
			markerManager.SetPeriodEvent( _periodEvents[0] );
		}
	}

	/**
	 * ステージ時刻の進行ごとに、所定のイベントを処理する
	 */
	public void ProcessEvent(int time, OtoTimeline timeline, List<OtoTimeline> timelineSub, OtoMarkerManager markerManager, bool turnIntoCriticalMarker) {
		// New entries are pulled in only while notes remain, but the retirement pass below runs on
		// every call.
		if (_nextEventIndex < _events.Count) {
			ProcessEventFirst(time, timeline, timelineSub, markerManager, turnIntoCriticalMarker);
		}

		// Notes retire once time passes their end. Termination and fade-out events set IsFinished
		// when their start is reached, and morph events start morphing on every sub-timeline.
		for (int i=0; i<_ongoingEvents.Count; ++i) {
			OtoEvent ev = _ongoingEvents[i];
			if (ev == null) continue;
			int from = ev.Spans.From;
			int to = ev.Spans.To;
			if (ev is OtoNoteEvent) {
				if (to < time) {
					// Slots are set to null instead of being removed, so indexes stay valid during
					// this loop and the slot can be reused later.
					_ongoingEvents[i] = null;
				}
			} else if (ev is OtoStageTerminationEvent) {
				if (from <= time) {
					_ongoingEvents[i] = null;
					AppDebug.Log("now="+time+","+from);
					IsFinished = true;
				}
			} else if (ev is OtoStageFadeOutEvent) {
				if (from <= time) {
					_ongoingEvents[i] = null;
					IsFinished = true;
				}
			} else if (ev is OtoTimelineMorphEvent) {
				if (from <= time) {
					_ongoingEvents[i] = null;
					for (int j = 0; j < timelineSub.Count; ++j) {
						timelineSub[j].TriggerMorphing(0f, 2f, 1f);
					}
				}
			}
		}
	}

	/**
	 * Firstイベントのみにフォーカスして処理を行います。
	 * Firstイベントは以下のレイヤーイベントを指します。
	 * - マーカー
	 * - ピリオドイベント
	 * - ビートイベント
	 */
	void ProcessEventFirst(
		int time,
		OtoTimeline timeline,
		List<OtoTimeline> timelineSub,
		OtoMarkerManager markerManager,
		bool turnIntoCriticalMarker
	) {
		OtoTempo now = Tempo(time);
		markerManager.ResetDoubleMarker();

		// Notes within this look-ahead are handed out early, so each marker appears onlineDur
		// samples before its hit time.
		int onlineDur = (int)now.Beats2Samples(timeline.OnlineDurationInBeats);
		int lim = time + onlineDur;
		int lastChanceFr = int.MaxValue;
		int lastChanceTo = int.MinValue;
		int numTaken = 0;
		// At most four entries are taken from each list per call, so a large burst is spread over
		// several calls.
		int numMax = 4;
		int i;
		for (i = _nextPeriodEventIndex; i<_periodEvents.Count; ++i) {
			OtoPeriodEvent ev = _periodEvents[i];
			// This is set before the start check, so it ends up as the beatNum of the last period
			// examined, including the first one that is not yet due.
			nextPeriodBeatCount = ev.beatNum;
			int evFr = ev.Spans.From;
			int evTo = ev.Spans.To;
			
			if (lastChanceFr > evFr) lastChanceFr = evFr;
			if (lastChanceTo < evTo) lastChanceTo = evTo;
			
			// A period event fires once its start is strictly before time.
			if (!(evFr < time)) break;
			 
			_nextPeriodEventIndex++;

			//ヒントマーカーの色変更イベント
			markerManager.SetPeriodEvent(ev);
			
			numTaken++;
			if (numTaken >= numMax) break;
		}

		// At most one beat is consumed per call, and the gimmick receives the cursor after it has
		// advanced, which is the count of beats passed.
		if(_nextTimingEventIndex < _timingEvents.Count)
		{
			i = _nextTimingEventIndex;
			if(_timingEvents[i].Spans.From < time)
			{
				this._nextTimingEventIndex++;

				OtoStage.Instance.BeatTempoGimic(this._nextTimingEventIndex, nextPeriodBeatCount);

			}
		}

		lastChanceFr = int.MaxValue;
		lastChanceTo = int.MinValue;
		numTaken = 0;
		for (i = _nextEventIndex; i<_events.Count; ++i) {
			OtoEvent ev = _events[i];
			int evFr = ev.Spans.From;
			int evTo = ev.Spans.To;
			
			if (lastChanceFr > evFr) lastChanceFr = evFr;
			if (lastChanceTo < evTo) lastChanceTo = evTo;

			// Unlike periods, notes are taken when their start is at or before the look-ahead
			// limit.
			if (!(evFr <= lim)) break;
			_nextEventIndex++;
			
			if (ev is OtoNoteEvent) {
				OtoNoteEvent noteEvent = (OtoNoteEvent)ev;
				if (_events.Count > i + 1 ) {
					OtoEvent tapEv = _events[i+1];
					// When two neighbouring notes have the same start, both are flagged as double;
					// this relies on the list being sorted by start.
					if (tapEv is OtoNoteEvent && tapEv.Spans.From == noteEvent.Spans.From) {
						noteEvent.isDouble = true;
						_events[i+1].isDouble = true;
					}
				}
				// For example, a note at 96000 samples with onlineDur 48000 appears at 48000.
				int appearEv = evFr - onlineDur;
				
				int ln = noteEvent.lineNumber;
				// The note's line number indexes timelineSub, so it must be within that list.
				markerManager.AddMarker(noteEvent, ln, timelineSub[ln], appearEv);
			}
			
			// Every event taken, not only notes, joins the ongoing list so that termination and
			// morph events are checked there.
			int k = _ongoingEvents.IndexOf(null);
			if (k != -1) {
				_ongoingEvents[k] = ev;
			} else {
				_ongoingEvents.Add(ev);
			}
			numTaken++;
			if (numTaken >= numMax) {
				// After the fourth entry, entries that share its start keep being taken, so
				// simultaneous notes are not split across calls.
				if (i+1 < _events.Count && evFr == _events[i+1].Spans.From) continue;
				break;
			}
		}
	}

}
