using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
    CarParkGameRule rule;
    CarParkUICtrl ui;

    public LevelPlayTests()
    {
        rule = Program.Level();
        ui = rule.uiCtrl;
        Engine.Step(0.2f);
    }

    [Fact]
    public void LevelStartSkinsPlacesBusAndShowsTip()
    {
        Assert.Equal(1, Logged("Ad shows"));
        Assert.Equal(3, rule.peoples.Select(m => m.GetTexture("_MainTex")).Distinct().Count());
        Assert.Equal("Camera1", rule.followCamera.view.name);
        Assert.Equal(1, Logged("Playlist InGame plays"));
        Assert.NotNull(GameObject.Find("Level"));
        Assert.Equal(1, rule.missionCount);
        Assert.InRange(rule.time, 119.7f, 120);
        Transform bus = rule.userCar.transform;
        Assert.Same(bus, rule.followCamera.target);
        Assert.Equal(-20, bus.position.z, 3);
        Assert.Equal(90, bus.eulerAngles.y, 3);
        Assert.Null(GameObject.Find("CarStartPoint"));
        Assert.Null(GameObject.Find("Tip3"));
        Engine.Step(2);
        Assert.NotNull(GameObject.Find("Tip3"));
    }

    [Fact]
    public void TimerShowsMinutesAndTimesOutOnce()
    {
        rule.time = 125.7f;
        Engine.Step(0.02f);
        Assert.Equal("02:05", ui.gameTimeText.text);
        rule.time = 0.05f;
        Engine.Step(0.1f);
        Assert.Equal("Time Out!", ui.infoText.text);
        Assert.Equal(1, Logged("Sound TimeOut"));
        Assert.False(ui.fail.activeSelf);
        Engine.Step(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.fail.activeSelf);
        Assert.Equal(2, Logged("Ad shows"));
        Engine.Step(0.5f);
        Assert.Equal(1, Scale("Fail"));
        ui.fail.SetActive(false);
        ui.OpenFail();
        Assert.False(ui.fail.activeSelf);
        NotificationCenter.DefaultCenter.PostNotification(null, "OutSide");
        Engine.Step(4);
        Assert.Equal("Time Out!", ui.infoText.text);
    }

    [Fact]
    public void CrashShowsMessageOnceThenFail()
    {
        NotificationCenter.DefaultCenter.PostNotification(null, "OutSide");
        Assert.Equal("Dead", rule.followCamera.view.name);
        Assert.False(rule.userCar.canControl);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(5, rule.userCar.GetComponent<Rigidbody>().centerOfMass.y);
        Engine.Step(2.9f);
        Assert.NotEqual("Your vehicle crashed!", ui.infoText.text);
        NotificationCenter.DefaultCenter.PostNotification(null, "OutSide");
        Engine.Step(0.2f);
        Assert.Equal("Your vehicle crashed!", ui.infoText.text);
        Assert.False(ui.fail.activeSelf);
        Engine.Step(2);
        Assert.True(ui.fail.activeSelf);
        Engine.Step(4);
        Assert.Equal(1, Logged("Sound TimeOut"));
    }

    [Fact]
    public void PauseFreezesAndResumeClosesUnlessReopened()
    {
        rule.ShowPause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(1, Logged("Sound group police paused"));
        Engine.Step(0.5f);
        Assert.Equal(1, Scale("Pause"));
        rule.HidePause();
        Assert.Equal(1, Time.timeScale);
        Engine.Step(0.5f);
        rule.ShowPause();
        Engine.Step(1);
        Assert.True(ui.pause.activeSelf);
        rule.HidePause();
        Engine.Step(1.1f);
        Assert.False(ui.pause.activeSelf);
        rule.userCar.canControl = false;
        rule.ShowPause();
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.pause.activeSelf);
    }

    [Fact]
    public void CameraSwitchWrapsAndNeedsControl()
    {
        rule.CameraNextChange();
        Assert.Equal("Camera3", rule.followCamera.view.name);
        rule.CameraNextChange();
        Assert.Equal("Camera1", rule.followCamera.view.name);
        rule.userCar.canControl = false;
        rule.CameraNextChange();
        Assert.Equal(0, rule.nowCameraIndex);
    }

    [Fact]
    public void LeavingLevelLoadsMenuSelectOrSameScene()
    {
        Time.timeScale = 0;
        rule.OnReset();
        Assert.Equal(2, Logged("Loaded scene Scene1"));
        Assert.Equal(1, Time.timeScale);
        rule.OnMenu();
        Assert.Equal("Cover", Application.loadedLevelName);
        rule.OnLevelSelect();
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1, "Garage", 2)]
    [InlineData(2, "SceneSelect", 2)]
    [InlineData(3, "Cover", 3)]
    public void NextLevel(int level, string scene, int nowlevel)
    {
        user.nowlevel = level;
        rule.OnNextLevel();
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(nowlevel, user.nowlevel);
    }

    [Fact]
    public void OnlyChosenControlsShow()
    {
        Assert.True(ui.ctrls[PlayerPrefs.GetInt("CtrlType", 0)].activeSelf);
        PlayerPrefs.SetInt("CtrlType", 1);
        ui.FreashCtrl();
        PlayerPrefs.SetInt("CtrlType", 0);
        Assert.False(ui.ctrls[0].activeSelf);
        Assert.True(ui.ctrls[1].activeSelf);
    }
}
