/*
 * After a 0.1 s delay, starts the named playlist when nothing is playing or when a different
 * playlist is loaded.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour {
    public string MusicName = "Cover";
    void Start () {
        Invoke("PlayBGM", 0.1f);
	}
    void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
    }
}
