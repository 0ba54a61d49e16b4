/*
 * Named stopwatches behind a lazily created singleton. A key gets a Timer on its first CheckTime
 * or Log call, starting from Time.realtimeSinceStartup at that moment. Reset drops the timer, so
 * the next use starts from zero. Log keeps checkpoints and writes the whole history through
 * AppDebug.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeMeasurement {

	private static TimeMeasurement _instance;
	private IDictionary<string, Timer> timerList = new Dictionary<string, Timer>();

	public static TimeMeasurement instance {
		get {

			if(_instance != null) {
				return _instance;
			} else {
				_instance = new TimeMeasurement();
				return _instance;
			}

		}
	}

	public float CheckTime(string key) {

		CheckKey(key);
		return timerList[key].CheckTime();

	}

	public void Reset(string key) {
		
		if(timerList.ContainsKey(key))
		{
			timerList.Remove(key);
		}
	}
	
	/// <summary>
	/// Affects only existing timers; an unknown key is ignored, not created.
	/// </summary>
	public void TurnBackTime(string key, float value) {
		
		if(timerList.ContainsKey(key))
		{
			timerList[key].TurnBackTime(value);
		}
	}

	public void Log(string key, string tag) {

		CheckKey(key);
		timerList[key].Log(tag);

	}

	private void CheckKey(string key) {

		if(!timerList.ContainsKey(key)) {
			timerList.Add(key, new Timer(key));
		}

	}
		
	public class Timer {

		private string key;
		private float  baseTime;
		private List<TimerLog> timerLogList = new List<TimerLog>();
		
		public Timer(string key) {

			this.key = key;
			this.baseTime = Time.realtimeSinceStartup;

		}

		public float CheckTime() {
			return Time.realtimeSinceStartup - baseTime;
		}

		// 規定時間分だけ戻す。
		public void TurnBackTime(float time) {

			// Moving the base forward cuts the measured elapsed time by the given seconds.
			baseTime += time;
		}

		public void Log(string tag) {

			// Checkpoints logged at 1.2 s and 3.5 s get step times of 1.2 and 2.3; the first step
			// is measured from the timer's start.
			var before = timerLogList.Count.Equals(0) ? 0f : timerLogList[timerLogList.Count - 1].diff;
			var data = new TimerLog(tag, CheckTime(), before);
			timerLogList.Add(data);
			AppDebug.Log(ToString(), AppDebug.LogType.Timer);

		}

		public override string ToString() {
			// The header repeats the latest checkpoint, so at least one entry must exist; Log adds
			// one before calling this.
			var text = string.Format("[Timer]{0}==={1}\n\n", key, timerLogList[timerLogList.Count - 1].ToString());
			foreach(TimerLog log in timerLogList) {
				text += log.ToString();
			}
			return text;
		}

		private class TimerLog {

			public readonly string tag;
			public readonly float diff;
			public readonly float beforeDiff;

			public TimerLog(string tag, float diff, float before = 0f) {
				this.tag = tag;
				this.diff = diff;
				this.beforeDiff = diff - before;
			}

			public override string ToString() {
				return string.Format("[TimerLog]{0}:{1}:{2}\n", diff.ToString("0.00000"), beforeDiff.ToString("0.00000"), tag);
			}

		}
		
	}

}
