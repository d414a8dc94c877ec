/*
 * Controls one parking level: it loads the level prefab and the player's bus, counts down the time
 * limit, and reacts to notifications from stops, passengers and the car. The goods counter pairs
 * totalGood, raised by each GoodAdd, with nowGoods, raised by GoodChange and BusPeopleGoInOver. A
 * time-out or a crash shows a message, then after a delay pauses time and opens the fail panel.
 * MissionComplete scores stars and money and opens the win panel. The public On* and pause methods
 * serve UI buttons and reset the time scale before loading a scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;

public class CarParkGameRule : MonoBehaviour {
    public SmoothFollow followCamera;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public string[] cameraList;
    public CarParkUICtrl uiCtrl; 
    public float time = 100;
    public float hp = 3;
    public int nowCameraIndex = 0;
    public bool loadExcelData = false;
    public bool isFail;
    public int missionCount;
    public GameObject finalPoint;
    public Material[] peoples;
    /// <summary>
    /// Reads the current level number from user data on each access, so it reflects the increment
    /// made by OnNextLevel.
    /// </summary>
    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }
    /// <summary>
    /// When set, no level prefab is loaded and the timer counts up from 1 instead of down.
    /// </summary>
    public bool EditorLevel = false;
    void Awake()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob();
        ChangeList();
    }
    public System.Collections.Generic.List<Texture> skinList;
    /// <summary>
    /// Puts three distinct random textures from skinList onto the three people materials. Picks are
    /// drawn from a copy and removed after use, so skinList needs at least three entries.
    /// </summary>
    public void ChangeList()
    {
        System.Collections.Generic.List<Texture> list = new System.Collections.Generic.List<Texture>();
        list.AddRange(skinList);
        for (int i = 0; i < 3; i++ )
        {
            int a =Random.Range(0,list.Count);
            peoples[i].SetTexture("_MainTex", list[a]);
            list.RemoveAt(a);
        }
    }
    void Start () {
        

        // nowCameraIndex must be a valid index into cameraList.
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodAdd");
        Invoke("PlayMusic",0.1f);
        if(!EditorLevel )
        {
            // Level prefabs are loaded by number; for example, level 3 loads
            // Resources/Level/Level3. The time limit comes from that level's data.
            Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
            time = Main.Sington().GetNowLevelData(level).Time;
        }
        else
        {
            time = 1;
           
        }
        // The level must contain an object named CarStartPoint. The bus spawns there, chosen by
        // the user data's nowcar value, and the marker is then destroyed.
        GameObject startPoint = GameObject.Find("CarStartPoint");
        if (userCar == null)
        {
            GameObject car = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), startPoint.transform.position, startPoint.transform.rotation);
            userCar = car.GetComponent<RCCCarControllerV2>();
            followCamera.target = car.transform;
        }
        Destroy(startPoint);
        // Counts the MissionPoint-tagged objects that exist once the level prefab is in place.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Invoke("ShowTip1", 2f);
        }
    }
    void ShowTip1()
    {
        Instantiate(Resources.Load("Tip3"));
    }
    void ShowTip2()
    {
    }
    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }
	void Update ()
    {
        if(!EditorLevel)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }
        // isFail stops the time-out from repeating. OutSide also sets it, so after a crash no
        // time-out message follows.
        if(time <=0 && isFail != true)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            // ShowFail runs 1 s later, so the message is seen before time is paused.
            DOVirtual.DelayedCall(1f, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
	}
    void ShowFail()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }
    void ParkComplete(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByNameWithFade("Camera2",0.5f,2f);
        userCar.canControl = false;
        Invoke("ShowDanAnimate", 2f);
    }
    void ShowDanAnimate()
    {
        userCar.gameObject.transform.GetComponentInChildren<DanJiaCtrl>().PlayDan();
    }
    void OutSide(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Dead");
        userCar.canControl = false; 
        
        // The crash message is shown only if the level has not already failed. Moving the centre
        // of mass 5 units up makes the bus easy to topple while time runs at half speed.
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
        }
        TimeManager.scale = 0.5f;
        userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0,5,0); 
        isFail = true;
    }
    int nowGoods;
    int totalGood;
    /// <summary>
    /// GoodAdd and GoodChange keep the counter text as delivered/total, for example "2/5".
    /// </summary>
    void GoodAdd(NotificationCenter.Notification note)
    {
        totalGood++;
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
    }
    void GoodChange(NotificationCenter.Notification note)
    {
        nowGoods ++;
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
    }
    void ShowGoodLoseOver()
    {
        if(nowGoods == 0)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            DOVirtual.DelayedCall(2f, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        DOVirtual.DelayedCall(2f, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }
    /// <summary>
    /// A finished boarding returns control, restores the chosen camera, counts one delivered good
    /// and rerolls the people skins.
    /// </summary>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        userCar.canControl = true;
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        nowGoods ++;
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
        ChangeList();
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Invoke("ShowTip2", 1f);
        }
    }
    void MissionComplete(NotificationCenter.Notification note)
    {
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2f, ShowWinUI);
        
    }
    void ShowWinUI()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob();
        TimeManager.scale = 0;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        // r counts stars: one for time left above g3st, one for delivering every good, and one for
        // time left above g2st.
        int r = 0;
        // Each star adds 0.3 s to the reveal delay, so three stars show "winOver" after 1.9 s.
        float delay = 1f;
        Debug.Log(Main.Sington().GetNowLevelData(level).g3st);
        Debug.Log(level);
        if(time>Main.Sington().GetNowLevelData(level).g3st)
        {
            delay += 0.3f;
            r++;
        }
        if(nowGoods == totalGood)
        {
            delay +=0.3f;
            r++;
        }
        if(time >Main.Sington().GetNowLevelData(level).g2st)
        {
            delay += 0.3f;
            r ++;
        }
        // Stars are revealed in order from Star1 up to r, whichever conditions earned them.
        for(int i=0;i<r;i++)
        {
            UITween.ShowTween("Star" + (i + 1));
        }
        if(r ==3 && totalGood != nowGoods)
        {
            r = 2;
        }
        int moneyAdd = 0;
        int nowMoney = 0;
        // Only stars beyond the level's previous best pay out. For example, a best of 1 and a new
        // result of 3 pays 2 times the level's money and records 3 as the new best.
        if (r > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            nowMoney = r - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            moneyAdd = (r - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = r;
        }
        // The next level, if its data exists, is unlocked even when no new stars were earned.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        }
        // Goods pay a flat 250 each on top of the star reward; for example, 4 goods add 1000.
        uiCtrl.SetWinInfo(moneyAdd, nowGoods * 250, "x" + nowMoney + "    x" + Main.Sington().GetNowLevelData(level).money, "x" + nowGoods + "    x250");
        Main.Sington().GetUserData().money += moneyAdd + nowGoods * 250;
        // The win summary appears after the star-dependent delay. The buttons follow at least one
        // second later, once the rating handler's completion callback runs.
        DOVirtual.DelayedCall(delay, delegate()
        {
            UITween.ShowTween("winOver");
        });
        DOVirtual.DelayedCall(delay + 1f, delegate()
        {
            WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), delegate()
            {
                UITween.ShowTween("winOverButton");
            });
        });

    }
    void HitSomeThing(NotificationCenter.Notification note)
    {
    }
    /// <summary>
    /// Cycles through cameraList and wraps to 0 after the last entry. It is ignored while the
    /// player has no control.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl )
        {
            return;
        }
        nowCameraIndex ++;
        if(nowCameraIndex == cameraList .Length)
        {
            nowCameraIndex = 0;
        }
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
    }
    /// <summary>
    /// Pausing is refused while control is off, for example during parking or after a crash.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
        {
            return;
        }
        TimeManager.scale = 0;
        
        uiCtrl.OpenPause();
    }
    public void HidePause()
    {
        TimeManager.scale = 1;
        
        uiCtrl.ClosePause();
    }
    public void OnMenu()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Cover");
    }
    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage");
    }
    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName);
    }
    /// <summary>
    /// With no next level it returns to Cover. If the next level belongs to another scene it opens
    /// SceneSelect without advancing nowlevel; otherwise it advances nowlevel and loads the Garage.
    /// </summary>
    public void OnNextLevel()
    {
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover");
            return;
        }
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene
       != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect");
            return;
        }
        Main.Sington().GetUserData().nowlevel++;

        Loading.LoadScene("Garage");
    }
}
