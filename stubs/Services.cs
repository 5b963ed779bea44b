// Plain stand-ins for services that can't be had here: analytics (StatsManager), ads (AdManager)
// and the sound device (SlotsAudioManager). Each call writes one log line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StatsManager
{
    public static StatsManager Instance = new StatsManager();

    public void EndTimedEvent(string name)
    {
        Debug.Log("Stats: end " + name);
    }

    public void LogEvent(string name, Dictionary<string, object> parameters, bool timed = false)
    {
        Debug.Log("Stats: " + name + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    public void Milestone(string name)
    {
        Debug.Log("Stats: milestone " + name);
    }

    public void FTUEBigWin()
    {
        Debug.Log("Stats: FTUE big win");
    }
}

/// <summary>No ad is ready and no user is eligible until a caller sets it.</summary>
public class AdManager
{
    public static AdManager Instance = new AdManager();

    public bool WaitingForPostBonusAd;
    public bool HasFullScreenAdReady;
    public bool WatchToEarnEligible;

    public bool EligableForWatchToEarn()
    {
        return WatchToEarnEligible;
    }
}

public class SlotsAudioManager
{
    public static SlotsAudioManager Instance = new SlotsAudioManager();

    /// <summary>Plays one clip of the set, none for an empty set.</summary>
    public void PlayFromSet(List<AudioClip> clips)
    {
        if (clips.Count > 0)
            Play(clips[Random.Range(0, clips.Count)], 1f, 0f, 0f);
    }

    /// <summary>Returns the seconds the clip plays: the duration given, else the clip's length.</summary>
    public float Play(AudioClip clip, float volume, float delay, float duration)
    {
        if (clip == null)
            return 0f;
        float seconds = duration > 0 ? duration : clip.length;
        Debug.Log("Sound: " + clip.name + " for " + seconds + "s");
        return seconds;
    }
}
