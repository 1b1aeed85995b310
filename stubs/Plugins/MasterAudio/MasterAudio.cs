/*
 * Stands in for the Master Audio plugin (MasterAudio): a plain stand-in that plays nothing. It keeps
 * the master and playlist volume levels that the settings screen reads and writes, and whether the
 * mixer (every sound) and the playlists (the music) are muted, which the options' toggles set.
 */
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
    private static float _masterVolumeLevel = 1f;
    private static float _playlistMasterVolume = 1f;

    public static float MasterVolumeLevel
    {
        get { return _masterVolumeLevel; }
        set { _masterVolumeLevel = Mathf.Clamp01(value); }
    }

    public static float PlaylistMasterVolume
    {
        get { return _playlistMasterVolume; }
        set { _playlistMasterVolume = Mathf.Clamp01(value); }
    }

    public static bool MixerMuted { get; set; }

    public static bool PlaylistsMuted { get; set; }

    public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
    {
    }

    public static void PlaySound3DAtVector3(string sType, Vector3 sourcePosition, float volumePercentage = 1f, float? pitch = null)
    {
    }

    public static void PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null)
    {
    }

    public static void PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null)
    {
    }

    public static void StopAllSoundsOfTransform(Transform sourceTrans)
    {
    }

    public static void FadeOutAllOfSound(string sType, float fadeTime)
    {
    }

    public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
    {
    }

    public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime)
    {
    }

    public static void StopAllPlaylists()
    {
    }

    public static void FadeBusToVolume(string busName, float newVolume, float fadeTime)
    {
    }

    public static void ChangeBusPitch(string busName, float pitch)
    {
    }

    public static void StopBus(string busName)
    {
    }

    public static void PauseBus(string busName)
    {
    }

    public static void UnpauseBus(string busName)
    {
    }
}
