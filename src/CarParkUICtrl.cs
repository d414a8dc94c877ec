/*
 * Drives the in-level HUD and panels for CarParkGameRule. Every frame it shows the remaining time
 * as mm:ss. It also updates the goods counter and info messages, and opens the pause, win and fail
 * panels with their tweens while pausing or stopping the police sound group.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour {
    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;

    public GameObject blackmask;

    public bool isShowFail;
    public GameObject[] ctrls;
	// Use this for initialization
	void Start () {
        Destroy(blackmask, 0.5f);
        FreashCtrl();
        
	}
    public void OpenPause()
    {
        MasterAudio.PauseSoundGroup("police");

        DOTween.Kill("ClosePause");
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }
    /// <summary>
    /// Activates only the control scheme saved under CtrlType, which defaults to 0; the saved value
    /// must be a valid index into ctrls.
    /// </summary>
    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        ctrls[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
    }
    public void ClosePause()
    {
        MasterAudio.UnpauseSoundGroup("police");
        FreashCtrl();
        UITween.HideTween("Pause");
        // The pause panel is deactivated 1 s after its hide tween starts. OpenPause kills this
        // call by its id, so reopening quickly does not hide the panel.
        DOVirtual.DelayedCall(1, delegate()
        {
            pause.SetActive(false);
        }).SetId("ClosePause");
    }
    public void OpenFail()
    {
        MasterAudio.StopAllOfSound("police");
        // isShowFail makes the fail panel open only once, even if several failures call this
        // method.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }
    public void OpenWin()
    {
        MasterAudio.StopAllOfSound("police");
        win.SetActive(true);
        UITween.ShowTween("win");
        
    }
    public void SetWinInfo(int starB,int timeB,string starsinfoB, string timeinfoB)
    {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    
    void Update () {
        FreashTime();
	}
    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }
    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }
    void FreashTime()
    {
        // Time is truncated; for example, 125.7 s gives M = 2 and S = 5, shown as 02:05.
        int M = (int)(gameRule.time/60);
        int S = (int)( gameRule.time - M * 60);
        gameTimeText.text =M.ToString("00") + ":" + S.ToString("00");
    }
}
