/*
 * Plays sounds through one Unity AudioSource and tracks when they finish. A clip is first looked
 * up synchronously in Resources. If it is not found there, the request is handed to AppMgrs.access
 * as an AudioAccess, and the callback plays the clip once it has loaded. The isPlayReservation
 * flag ties a pending load to its Play call, so that Stop, a failed load or a later direct Play
 * keeps a late clip from starting. After a non-looping clip starts, a coroutine polls the source
 * and runs the caller's end action when it stops.
 */
using System.Collections;
using System;
using UnityEngine;

public class AppAudioSource : AppAudioSourceBase
{
    [SerializeField]
    private AudioSource source;

    [SerializeField]
    private bool isStreaming;

    public override float Volume
    {
        get { return source.volume; }
        set { source.volume = value; }
    }
    public override bool IsPlaying { get { return source.isPlaying; } }
    public override float Time { get { return source.time; } set { source.time = value; } }

    public bool IsLoop { get { return source.loop; } set { source.loop = value; } }

    public AudioSource Source { get { return source; } }

    public override void Stop()
    {
        base.Stop();
        Reset();
        source.Stop();
        source.clip = null;
        isPlayReservation = false;
    }

    /// <summary>
    /// Set only while Play waits for an asynchronous load; the load callback plays the clip only if
    /// this is still true.
    /// </summary>
    private bool isPlayReservation = false;
    private string filePath = string.Empty;
    private Coroutine playWaitCoroutine;
    /// <summary>
    /// Returns null when Resources has nothing at the path or the asset is not an AudioClip, which
    /// sends callers to the AudioAccess route.
    /// </summary>
    private AudioClip GetClip( string path )
    {
        filePath = path;
        return Resources.Load(path) as AudioClip;
    }

    public void PlayOneShot(string filePath, bool forceStop = true)
    {
        if (string.IsNullOrEmpty( filePath ) )
        {
            return;
        }

        // A muted source skips the one-shot entirely, including any asynchronous load.
        if (Volume <= 0)
        {
            return;
        }

        var clip = GetClip(filePath);
        if (clip == null)
        {
            if (forceStop)
            {
                source.Stop();
            }


            // One-shots set no reservation and no error handler, so a late clip still plays even
            // if Stop ran in between.
            System.Action<AudioAccess, AudioClip> endAction = (access, clip2) =>
                              {
                                  PlayOneShot(clip2);
                              };

            // Only the file name is passed, so "Sound/se_jump" requests "se_jump".
            var audioAccess = new AudioAccess(System.IO.Path.GetFileName(filePath), endAction,
                                null, isStreaming);
            AppMgrs.access.AccessSet(audioAccess);
        }
        else
        {
            PlayOneShot(clip);
        }
    }
    public void PlayOneShot(AudioClip clip)
    {
        source.pitch = 1;
        source.PlayOneShot(clip);
    }

    public void Play(string filePath, Action endAction = null)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }

        var clip = GetClip(filePath);
        if (clip == null)
        {
            isPlayReservation = true;

            System.Action<AudioAccess, AudioClip> endAction2 = (access, clip2) =>
            {
                if (isPlayReservation)
                {                  //AudioClipの処理が特殊なのでまんまPlayを流用
                    Play(clip2, endAction);
                }
                isPlayReservation = false;

            };

            // A failed load runs Stop, which clears the source and the reservation.
            System.Action<Access> errorAction = (access) =>
            {
                Stop();
            };


            var audioAccess = new AudioAccess(System.IO.Path.GetFileName(filePath), endAction2,
                                errorAction, isStreaming);
            AppMgrs.access.AccessSet(audioAccess);
        }
        else
        {
            // Clearing the flag here means an older pending load cannot replace the clip that
            // starts now.
            isPlayReservation = false;
            Play(clip, endAction);
        }
    }

    public void Play(AudioClip clip, Action endAction = null)
    {
        source.Stop();
        source.clip = clip;
        source.pitch = 1;
        source.Play();
        // Only one end-wait coroutine is tracked, so a new Play cancels the previous one and its
        // endAction never runs.
        if (playWaitCoroutine != null)
        {
            StopCoroutine(playWaitCoroutine);
            playWaitCoroutine = null;
        }
        // A looping clip never stops by itself, so no end callback is scheduled for it.
        if (!source.loop)
        {
            playWaitCoroutine = StartCoroutine(WaitPlayAudioRemove(clip, (source) =>
                                    {
                                        if (endAction != null)
                                        {
                                            endAction();
                                        }
                                    }, false));
        }
    }



    public void PlayClip(AudioClip clip, Action<AppAudioSource> endAction = null, bool isAutoRemove = false)
    {
        source.Stop();
        source.clip = clip;
        source.pitch = 1;
        source.Play();
        if (!source.loop)
        {
            // These coroutines are not tracked, so several can run at once, and each one fires
            // when the source stops.
            if (endAction != null || isAutoRemove)
            {
                StartCoroutine(WaitPlayAudioRemove(clip, endAction, isAutoRemove));
            }
        }
    }

    /// <summary>
    /// Polls once per frame until isPlaying is false. Unity also reports false while the source is
    /// paused, so Stop, Pause or a new clip ends the wait as well.
    /// </summary>
    IEnumerator WaitPlayAudioRemove(AudioClip clip, Action<AppAudioSource> endAction, bool isAutoRemove)
    {
        while (source.isPlaying)
        {
            yield return null;
        }
        if (isAutoRemove && clip != null)
        {
            // Frees the clip's sample data but keeps the AudioClip object.
            clip.UnloadAudioData();
        }
        if (endAction != null)
        {
            endAction( this );
        }
    }

    /// <summary>
    /// Pause and UnPause resume from the same play position.
    /// </summary>
    public void Pause(bool isPause)
    {
        if (isPause)
        {
            source.Pause();
        }
        else
        {
            source.UnPause();
        }
    }

}
