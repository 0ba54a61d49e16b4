/*
 * Plays cues through a CRI Atom source and reports its state to the AppAudioSourseBase machinery,
 * passing volume straight through and using the BGM option as base volume. Play starts a cue and
 * can start a coroutine that waits for playback to finish before running a callback. Stop clears
 * the source's cue name and calls StopBase. RePlays walks every instance in the scene and restarts
 * looped cues that are no longer playing, using the name kept by the base class. Pausing the
 * application pauses the source.
 */
using System.Collections;
using UnityEngine;

public class AppCriAtomSourse : AppAudioSourseBase {
    public CriAtomSource source = null;

    public override float volume {
        get {
            return source.volume;
        }
        set {
            source.volume = value;
        }
    }

    protected override float baseVolume {
        get {
            return Cache.kvsOption.bgmVolume;
        }
    }
    public override bool isPlaying {
        get {
            // Prep counts as playing so that CheckPlayEnd does not treat a just-started cue as
            // already finished.
            if (source.status.Equals(CriAtomSource.Status.Prep)) {
                return true;
            }

            return source.status.Equals(CriAtomSource.Status.Playing);
        }
    }
    public bool isEnd {
        get {
            return source.status.Equals(CriAtomSource.Status.PlayEnd);
        }
    }

    public void Stop() {
        this.source.Stop();
        // Clearing the cue name lets a later Play of the same looped cue get past the same-cue
        // check in Play.
        this.source.cueName = string.Empty;
        this.StopBase();
    }

    public static void RePlays() {
        AppCriAtomSourse[] stat = FindObjectsOfType<AppCriAtomSourse>();
        foreach (AppCriAtomSourse snd in stat) {
            snd.RePlay();
        }
    }

    public void RePlay() {
        if (!string.IsNullOrEmpty(this.currentName)) {
            if (source.status == CriAtomSource.Status.Playing) {
                return;
            }

            if (!source.loop) {
                return;
            }

            source.cueName = this.currentName;
            source.Play();
        }
    }

    public void Play(string cueName, System.Action callback = null, bool isAllEnd = false) {
        // A looped source already set to this cue is left running, so repeated requests do not
        // restart it; no callback is registered in that case.
        if (source.loop) {
            if (cueName.Equals(source.cueName)) {
                return;
            }
        }

        if (isSingle) {
            source.Stop();
        }
        source.cueName = cueName;
        source.Play();

        this.PlayBase(cueName);
        if (callback != null) {
            StartCoroutine(this.CheckPlayEnd(cueName, callback, isAllEnd));
        }
    }
    private IEnumerator CheckPlayEnd(string cueName, System.Action callback, bool isAllEnd) {
        while (source.status.Equals(CriAtomSource.Status.Prep)) {
            yield return null;
        }

        // Without isAllEnd, the wait also ends when another cue replaces this one. With isAllEnd,
        // it waits until nothing is playing.
        while (!isAllEnd && cueName.Equals(source.cueName) && this.isPlaying) {
            yield return null;
        }

        while (isPlaying && isAllEnd) {
            yield return null;
        }

        if (callback != null) {
            callback();
        }
    }

    protected void OnApplicationPause(bool pause) {
        source.Pause(pause);
    }
}
