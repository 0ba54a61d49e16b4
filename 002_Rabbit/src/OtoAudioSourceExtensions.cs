/*
 * Extension methods that get or set one AudioSource property each. Volume, time, timeSamples,
 * spatialBlend, dopplerLevel, spread, priority and panStereo also pass through an OtoAudioUtil
 * check: AssertFloat01, AssertPositiveFloat, AssertPositiveInt, AssertValidSpread,
 * AssertValidPriority or AssertValidPan. OtoAudioSource uses GetClip, SetClip, GetTimeSamples,
 * SetTimeSamples and SetVolume for all its direct access to the AudioSource.
 */
using UnityEngine;

public static class OtoAudioSourceExtensions
{
    // volume

    public static float GetVolume(this AudioSource audio)
    {
        float volume = audio.volume;
        // The value is checked after reading and before it is returned.
        OtoAudioUtil.AssertFloat01(volume);
        return volume;
    }

    public static void SetVolume(this AudioSource audio, float val)
    {
        // The check runs before the value reaches the AudioSource.
        OtoAudioUtil.AssertFloat01(val);
        audio.volume = val;
    }

    // pitch

    public static float GetPitch(this AudioSource audio)
    {
        // Pitch is read and written with no check.
        float pitch = audio.pitch;
        return pitch;
    }

    public static void SetPitch(this AudioSource audio, float val)
    {
        audio.pitch = val;
    }

    // time

    public static float GetTime(this AudioSource audio)
    {
        float time = audio.time;
        // Playback position in seconds, checked with the positive-float helper.
        OtoAudioUtil.AssertPositiveFloat(time);
        return time;
    }

    public static void SetTime(this AudioSource audio, float val)
    {
        // Checked before it is written.
        OtoAudioUtil.AssertPositiveFloat(val);
        audio.time = val;
    }

    // timeSamples

    public static int GetTimeSamples(this AudioSource audio)
    {
        int samples = audio.timeSamples;
        // Playback position in samples. OtoAudioSource.Pause and Stop pass 0 to the setter when
        // rewinding.
        OtoAudioUtil.AssertPositiveInt(samples);
        return samples;
    }

    public static void SetTimeSamples(this AudioSource audio, int val)
    {
        OtoAudioUtil.AssertPositiveInt(val);
        audio.timeSamples = val;
    }

    // clip

    public static AudioClip GetClip(this AudioSource audio)
    {
        AudioClip clip = audio.clip;
        return clip;
    }


    public static void SetClip(this AudioSource audio, AudioClip val)
    {
        audio.clip = val;
    }

    // velocityUpdateMode

    public static AudioVelocityUpdateMode GetVelocityUpdateMode(
        this AudioSource audio)
    {
        // Passed through with no check.
        AudioVelocityUpdateMode mode = audio.velocityUpdateMode;
        return mode;
    }


    public static void SetVelocityUpdateMode(
        this AudioSource audio, AudioVelocityUpdateMode val)
    {
        audio.velocityUpdateMode = val;
    }

    // panLevel

    public static float GetPanLevel(this AudioSource audio)
    {
        // spatialBlend ranges from 0 (fully 2D) to 1 (fully 3D) and is checked with the same
        // helper as volume.
        float panLevel = audio.spatialBlend;
        OtoAudioUtil.AssertFloat01(panLevel);
        return panLevel;
    }

    public static void SetPanLevel(this AudioSource audio, float val)
    {
        OtoAudioUtil.AssertFloat01(val);
        audio.spatialBlend = val;
    }

    // dopplerLevel

    public static float GetDopplerLevel(this AudioSource audio)
    {
        // Checked with the same 0 to 1 helper as volume.
        float level = audio.dopplerLevel;
        OtoAudioUtil.AssertFloat01(level);
        return level;
    }

    public static void SetDopplerLevel(this AudioSource audio, float val)
    {
        OtoAudioUtil.AssertFloat01(val);
        audio.dopplerLevel = val;
    }

    // spread

    public static float GetSpread(this AudioSource audio)
    {
        // Spread angle in degrees, checked by its own helper.
        float spread = audio.spread;
        OtoAudioUtil.AssertValidSpread(spread);
        return spread;
    }

    public static void SetSpread(this AudioSource audio, float val)
    {
        OtoAudioUtil.AssertValidSpread(val);
        audio.spread = val;
    }

    // priority

    public static int GetPriority(this AudioSource audio)
    {
        // Lower numbers mean higher priority in Unity's voice handling.
        int priority = audio.priority;
        OtoAudioUtil.AssertValidPriority(priority);
        return priority;
    }

    public static void SetPriority(this AudioSource audio, int val)
    {
        OtoAudioUtil.AssertValidPriority(val);
        audio.priority = val;
    }

    // minDistance

    public static float GetMinDistance(this AudioSource audio)
    {
        // Distances are passed through with no check.
        float minDistance = audio.minDistance;
        return minDistance;
    }

    public static void SetMinDistance(this AudioSource audio, float val)
    {
        audio.minDistance = val;
    }

    // maxDistance

    public static float GetMaxDistance(this AudioSource audio)
    {
        float maxDistance = audio.maxDistance;
        return maxDistance;
    }

    public static void SetMaxDistance(this AudioSource audio, float val)
    {
        audio.maxDistance = val;
    }

    // pan

    public static float GetPan(this AudioSource audio)
    {
        // Stereo pan from -1 (left) to 1 (right), checked by its own helper.
        float panStereo = audio.panStereo;
        OtoAudioUtil.AssertValidPan(panStereo);
        return panStereo;
    }

    public static void SetPan(this AudioSource audio, float val)
    {
        OtoAudioUtil.AssertValidPan(val);
        audio.panStereo = val;
    }

    // rolloffMode

    public static AudioRolloffMode GetRolloffMode(this AudioSource audio)
    {
        // Passed through with no check.
        AudioRolloffMode rolloffMode = audio.rolloffMode;
        return rolloffMode;
    }

    public static void SetRolloffMode(
        this AudioSource audio, AudioRolloffMode val)
    {
        audio.rolloffMode = val;
    }
}
