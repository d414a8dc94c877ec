// Stand-in for Master Audio, the audio middleware: there is no audio device, so what would be heard
// is printed, and the one playlist controller keeps what it plays.
using UnityEngine;

public static class MasterAudio
{
    public static PlaylistController OnlyPlaylistController = new PlaylistController();
    public static void StartPlaylist(string playlistName)
    {
        OnlyPlaylistController.PlaylistName = playlistName;
        OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        Debug.Log("Playlist " + playlistName + " plays");
    }
    public static void StopAllPlaylists() => OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;
    public static void PlaySound(string sound) => Debug.Log("Sound " + sound);
    public static void PauseSoundGroup(string group) => Debug.Log("Sound group " + group + " paused");
    public static void UnpauseSoundGroup(string group) => Debug.Log("Sound group " + group + " unpaused");
    public static void StopAllOfSound(string group) => Debug.Log("Sound group " + group + " stopped");
}

public class PlaylistController
{
    public enum PlaylistStates { Stopped, Playing }
    public string PlaylistName;
    public PlaylistStates PlaylistState;
}

public static class PersistentAudioSettings
{
    public static float MixerVolume = 1, MusicVolume = 1;
}
