/*
 * Starts and stops the clips of a legacy Animation component so that they line up with a
 * sample-based timeline. Awake binds each entry to the AnimationState with the matching name and
 * clears its scheduled span. PlayFrom, PlayDuring and Stop then set an entry's span, and
 * UpdateState passes a time on to _kickAt. _kickAt enables a clip when the time first falls inside
 * its span, placing it at the offset already elapsed. Once the time is outside the span it
 * disables the clip, first moving it to its last frame if the span has ended. _prevTime carries
 * the previous time from one call to the next.
 */
using UnityEngine;
using System;
using System.Collections;
using GarnotiaAnimationEntry = OtoAnimationEntry;
using GarnotiaTimeSpan = OtoTimeSpan;
using GarnotiaUIUtil = OtoUIUtil;

public class OtoAnimationKicker : OtoBeatSyncBehaviour {
  /// <summary>
  /// Each entry pairs a clip name with its scheduled span and play settings; Awake resets State and
  /// Duration on every entry.
  /// </summary>
  public GarnotiaAnimationEntry[] Entries;
  /// <summary>
  /// Time of the previous _kickAt call; Awake sets it to int.MinValue so the first call counts as a
  /// new time.
  /// </summary>
  protected int _prevTime;

  protected UnityEngine.Animation _animation;

  /// <summary>
  /// NonSerialized keeps this out of Unity's saved data, so it has to be set from code on each run;
  /// when true, _kickAt activates the GameObject before starting a clip.
  /// </summary>
  [NonSerialized]
  public bool ActivateAutomatically;

  [NonSerialized]
  public bool DeactivateAutomatically;

  /// <summary>
  /// When true, the Animation is sampled right after a clip starts and right after a clip is moved
  /// to its end frame, so the pose applies at once.
  /// </summary>
  public bool setSample;

  /// <summary>
  /// Turns a forward offset into an offset counted back from the clip end; C# % keeps the sign of
  /// the dividend. With length 2: Once and 0.5 gives 1.5; Loop and 5 gives 5 % 2 = 1, then 2 - 1 =
  /// 1; PingPong and 3 gives 3 % 4 = 3, which is past the length, so 3 - 2 = 1.
  /// </summary>
  protected static float _locateBackwardPlayPosition(
      float forwardPosition, float clipLength, WrapMode wrapMode) {
    float pos = forwardPosition;
    float length = clipLength;
    switch (wrapMode) {
    case WrapMode.Default:
    case WrapMode.Once:
    case WrapMode.ClampForever: {
      pos = length - pos;
      if (pos < 0) {
        pos = 0;
      }
      break;
    }
    case WrapMode.Loop: {
      pos = pos % length;
      pos = length - pos;
      break;
    }
    case WrapMode.PingPong: {
      pos = pos % (length * 2);
      pos = pos <= length ? length - pos : pos - length;
      break;
    }
    }
    return pos;
  }

  /// <summary>
  /// An out-of-range index yields a new entry that is not stored in Entries, so any writes to it
  /// are discarded.
  /// </summary>
  protected GarnotiaAnimationEntry _entry(int index) {
    if (index >= 0 && index < Entries.Length) {
      return Entries[index];
    }
    return new GarnotiaAnimationEntry();
  }

  /// <summary>
  /// Matches by reference, so only the exact AnimationState bound in Awake is found; returns null
  /// when there is none.
  /// </summary>
  protected GarnotiaAnimationEntry _entry(AnimationState state) {
    foreach (var e in Entries) {
      if (object.ReferenceEquals(e.State, state)) {
        return e;
      }
    }
    return null;
  }

  protected GarnotiaAnimationEntry _entry(string animationName) {
    foreach (var e in Entries) {
      if (e.AnimationName == animationName) {
        return e;
      }
    }
    return null;
  }

  /// <summary>
  /// The first match wins; returns -1 when Entries is null or no name matches.
  /// </summary>
  public int EntryIndex(string animationName) {
    if (Entries == null) {
      return -1;
    }
    for (int i = 0; i < Entries.Length; ++i) {
      var e = Entries[i];
      if (e.AnimationName == animationName) {
        return i;
      }
    }
    return -1;
  }

  public void Awake() {
    _prevTime = int.MinValue;
    _animation = GetComponent<UnityEngine.Animation>();
    if (Entries == null) {
      return;
    }
    int n = Entries.Length;
    for (var i = 0; i < n; ++i) {
      Entries[i].State = null;
      Entries[i].Duration = GarnotiaTimeSpan.Never;
    }
    // Binds each clip state of the component to the first entry with the same name; entries with
    // no matching clip keep a null State, and _kickAt skips them.
    IEnumerator ie = _animation.GetEnumerator();
    while (ie.MoveNext()) {
      var state = (AnimationState)ie.Current;
      var entry = _entry(state.name);
      if (entry != null) {
        entry.State = state;
      }
    }
  }

  public void Start() {
    UpdateState(_now);
  }

  /// <summary>
  /// Hides the base Update with an empty body, so clip state changes only through UpdateState.
  /// </summary>
  public new void Update() {
  }

  public void UpdateState(int time) {
    _kickAt(time);
  }

  /// <summary>
  /// Span in samples for a one-shot clip is the clip length in seconds, scaled by
  /// TimeAdvancePerBeat and seconds per beat when the clip is synced to the beat. For example, 2 x
  /// 1 x 0.5 gives 1 second. Looping and clamping modes return int.MaxValue so they never end on
  /// their own; any other mode returns 0.
  /// </summary>
  public int Length(GarnotiaAnimationEntry entry) {
    var state = entry.State;
    int result;
    switch (state.wrapMode) {
    case WrapMode.Default:
    case WrapMode.Once: {
      float seconds = state.length;
      float secondsPerBeat = entry.TimeAdvancePerBeat *
          (float)_tempo.SecondsPerBeat;
      if (entry.SyncWithBeat) {
        seconds *= secondsPerBeat;
      }
      result = _inSamples(seconds);
      break;
    }
    case WrapMode.Loop:
    case WrapMode.PingPong:
    case WrapMode.ClampForever: {
      result = int.MaxValue;
      break;
    }
    default: {
      result = 0;
      break;
    }
    }
    return result;
  }

  protected void _kickAt(int time) {
    // Entries with no bound state or no scheduled span are skipped.
    foreach (var e in Entries) {
      var state = e.State;
      if (state == null) {
        continue;
      }
      var duration = e.Duration;
      if (!duration.HasDuration) {
        continue;
      }
      bool covered = duration.Covers(time);
      bool updated = time != _prevTime;
      if (updated && covered != false) {
        // A clip that is already enabled is left to advance by itself; position and speed are set
        // only on the call that starts it.
        if (!state.enabled) {
          int start = duration.From;
          int progress = time - start;
          float position;
          float speed;
          // Unsynced clips start at the seconds elapsed since From and play at normal speed.
          // Synced clips take the elapsed beats times TimeAdvancePerBeat, keep only the fraction,
          // and advance one clip unit per beat. For example, 1.5 beats at an advance of 1 starts
          // at 0.5.
          if (!e.SyncWithBeat) {
            position = _inSeconds(progress);
            speed = 1f;
          } else {
            position = progress * e.TimeAdvancePerBeat * (float)_invSamplesPerBeat;
            // Resolve modulo
            position -= Mathf.FloorToInt(position);
            speed = (float)((double)_tempo.InvSecondsPerBeat);
          }

          // Apply backward playing options
          if (position < 0) {
            // Only the unsynced branch can be negative here, because the synced branch subtracts
            // the floor.
            float clipLength = state.length;
            position = _locateBackwardPlayPosition(position, clipLength,
                                                   state.wrapMode);
          }

          if (ActivateAutomatically && !gameObject.activeSelf) {
            gameObject.SetActive(true);
          }

          state.time = position;
          state.speed = speed;
          state.blendMode = e.BlendMode;
          state.layer = e.Layer;
          state.weight = e.Weight;
          state.enabled = true;
          if (setSample) {
            _animation.Sample();
          }

          // Set current alpha values before reflecting alpha animation
          // frames to work around to sequentially dependent GarnotiaFadeInOut
          // and GarnotiaFadeInOut2D behaviour initialization.
          // This effectively pre-executes Awake() and Start() functions
          // to fix the initial value of component's alpha field.
          GarnotiaUIUtil.ReflectAnimatedAlphaForFirstFrame(gameObject);
        }
      } else if (!updated || !covered) {
        // Reached whenever the first test fails; only a clip that is currently enabled is touched.
        if (state.enabled != false) {
          // Past the end of the span, the clip is parked on its last frame before it is disabled.
          if (time > duration.To) {
            state.time = state.length;
            if (setSample) {
              // NOTE: called to apply last frame only to
              // setup Animation to the end frame.
              _animation.Sample();
            }
          }
          state.enabled = false;
          if (DeactivateAutomatically && gameObject.activeSelf) {
            gameObject.SetActive(false);
          }
        }
      }
    }
    _prevTime = time;
  }

  public bool IsPlaying(int index, int time) {
    var entry = _entry(index);
    var duration = entry.Duration;
    return duration.Covers(time);
  }

  public bool IsFinished(int index, int time) {
    GarnotiaAnimationEntry entry = _entry(index);
    var duration = entry.Duration;
    // A span without a duration never counts as finished.
    return duration.HasDuration && (duration.To < time);
  }

  /// <summary>
  /// Returns true for an empty Entries; a single unfinished entry makes it false.
  /// </summary>
  public bool IsFinishedAll(int time) {
    for (int i = 0; i < Entries.Length; ++i) {
      if (!IsFinished(i, time)) {
        return false;
      }
    }
    return true;
  }

  public void PlayDuring(int index, GarnotiaTimeSpan duration) {
    var entry = _entry(index);
    entry.Duration = duration;
  }

  public void PlayFrom(int index, int from) {
    // A negative index is never started here.
    if (index >= 0) {
      var entry = _entry(index);

      // Summed as a long and clamped, so a looping clip's int.MaxValue length cannot overflow. For
      // example, from 1000 with length 48000 and one frame of 800 gives To = 49800.
      long to = (long)from + Length(entry);
      to += _samplesPerFrame; // Slightly late
      to = Math.Min(to, int.MaxValue);

      var duration = new GarnotiaTimeSpan(from, (int)to);
      PlayDuring(index, duration);
    }
  }

  /// <summary>
  /// Clears the span and disables the clip at once, without waiting for _kickAt; the GameObject is
  /// not deactivated here.
  /// </summary>
  public void Stop(int index) {
    var entry = _entry(index);
    entry.Duration = GarnotiaTimeSpan.Never;
    if (entry.State != null) {
      entry.State.enabled = false;
    }
  }

  public void StopAll() {
    for (int i = 0; i < Entries.Length; ++i) {
      Stop(i);
    }
  }
}
