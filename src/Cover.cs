/*
 * Runs the title screen. It syncs the music and sound toggles with the saved volumes and sets
 * either volume to 1 or 0 when toggled. It also shows or hides the settings panel, and sends play
 * to the help scene on first launch and to scene selection afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour {
    public Toggle music;
    public Toggle sound;
    bool isSettingOpen;
	void Start () {
        Main.Sington();
        UITween.ShowTween("Cover");
        // A toggle is switched off only when its saved volume is exactly 0.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if(PersistentAudioSettings.MusicVolume ==0)
        {
            music.isOn = false;
        }
	}
    public void OnSound(bool ison)
    {
        if(ison)
        {
            PersistentAudioSettings.MixerVolume =1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if(ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }
    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
    }
    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }
    public void OnHelp()
    {
        ChangeScene.StartChange("Help",2.0f);
    }
	public void OnPlayer()
	{
        // The FristTime flag is set on the first press, so only that press goes to Help.
        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
            ChangeScene.StartChange("Help", 2.0f);
            PlayerPrefs.SetInt("FristTime", 1);
        }
        else
        {
            ChangeScene.StartChange("SceneSelect", 2.0f);
        }

	}
}
