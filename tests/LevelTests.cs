using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Level play, passengers and the win, in the level scene that the start builds.
public class LevelTests : GameTest
{
    CarParkGameRule rule;
    CarParkUICtrl ui;

    /// <summary>
    /// Every test starts with 0.2 seconds already run, so start-up timers such as the ad and the
    /// music have fired before the test body.
    /// </summary>
    public LevelTests()
    {
        rule = Program.Level();
        ui = rule.uiCtrl;
        Engine.Step(0.2f);
    }
    static void Post(string name) => NotificationCenter.DefaultCenter.PostNotification(null, name);

    [Fact]
    public void LevelStartSkinsPlacesBusAndShowsTip()
    {
        Assert.Equal(1, Logged("Ad shows"));
        Assert.Equal(3, rule.peoples.Select(m => m.GetTexture("_MainTex")).Distinct().Count());
        Assert.Equal("Camera1", rule.followCamera.view.name);
        Assert.Equal(1, Logged("Playlist InGame plays"));
        // The timer starts at 120 and has counted down through the 0.2-second constructor step;
        // the range allows for step granularity.
        Assert.InRange(rule.time, 119.7f, 120);
        Assert.Equal(-20, rule.userCar.transform.position.z);
        Assert.Null(GameObject.Find("Tip3"));
        // The tip appears only once about two more seconds have passed.
        Engine.Step(2);
        Assert.NotNull(GameObject.Find("Tip3"));
    }

    [Fact]
    public void TimerShowsMinutesAndTimesOutOnce()
    {
        // 125.7 seconds shows as 02:05: 125 is 2 minutes and 5 seconds, and the fraction is
        // dropped.
        rule.time = 125.7f;
        Engine.Step(0.02f);
        Assert.Equal("02:05", ui.gameTimeText.text);
        // Less than one step of time is left, so the next step crosses zero.
        rule.time = 0.05f;
        Engine.Step(0.1f);
        Assert.Equal("Time Out!", ui.infoText.text);
        Engine.Step(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.fail.activeSelf);
        // Once the fail panel is closed, a second OpenFail leaves it closed. A crash after the
        // time-out must not play the time-out sound again.
        ui.fail.SetActive(false);
        ui.OpenFail();
        Assert.False(ui.fail.activeSelf);
        Post("OutSide");
        Engine.Step(4);
        Assert.Equal(1, Logged("Sound TimeOut"));
    }

    [Fact]
    public void CrashShowsMessageOnceThenFail()
    {
        // A crash takes control away, switches to the Dead view, slows time to half and raises the
        // centre of mass.
        Post("OutSide");
        Assert.Equal("Dead", rule.followCamera.view.name);
        Assert.False(rule.userCar.canControl);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(5, rule.userCar.GetComponent<Rigidbody>().centerOfMass.y);
        // The message is due about three seconds after the crash: it is not shown at 2.9 seconds
        // but is shown by 3.1. The repeated crash must not delay it or play the sound twice.
        Engine.Step(2.9f);
        Post("OutSide");
        Assert.NotEqual("Your vehicle crashed!", ui.infoText.text);
        Engine.Step(0.2f);
        Assert.Equal("Your vehicle crashed!", ui.infoText.text);
        Engine.Step(6);
        Assert.True(ui.fail.activeSelf);
        Assert.Equal(1, Logged("Sound TimeOut"));
    }

    [Fact]
    public void PauseFreezesAndResumeClosesUnlessReopened()
    {
        rule.ShowPause();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Logged("Sound group police paused"));
        rule.HidePause();
        Assert.Equal(1, Time.timeScale);
        Engine.Step(0.5f);
        // Reopened and then hidden, the panel is still up one second later but gone after 1.1
        // more, so closing takes just over a second.
        rule.ShowPause();
        Engine.Step(1);
        Assert.True(ui.pause.activeSelf);
        rule.HidePause();
        Engine.Step(1.1f);
        Assert.False(ui.pause.activeSelf);
        // Without car control the pause panel stays shut.
        rule.userCar.canControl = false;
        rule.ShowPause();
        Assert.False(ui.pause.activeSelf);
    }

    [Fact]
    public void CameraSwitchWrapsAndNeedsControl()
    {
        // From Camera1 the switch goes to Camera3 and then back to Camera1; without control it
        // does nothing.
        rule.CameraNextChange();
        Assert.Equal("Camera3", rule.followCamera.view.name);
        rule.CameraNextChange();
        Assert.Equal("Camera1", rule.followCamera.view.name);
        rule.userCar.canControl = false;
        rule.CameraNextChange();
        Assert.Equal("Camera1", rule.followCamera.view.name);
    }

    [Fact]
    public void LeavingLevelLoadsMenuSelectOrSameScene()
    {
        // Reset must restore a time scale of one even when time was frozen. The count is two
        // because the constructor already loaded Scene1 once.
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
        // Each row gives the finished level, the scene that loads and the saved level afterwards.
        user.nowlevel = level;
        rule.OnNextLevel();
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(nowlevel, user.nowlevel);
    }

    [Fact]
    public void OnlyChosenControlsShow()
    {
        // The preference is put back before the asserts so later tests see type 0. The visible
        // panel then proves FreashCtrl read the value when it was called.
        PlayerPrefs.SetInt("CtrlType", 1);
        ui.FreashCtrl();
        PlayerPrefs.SetInt("CtrlType", 0);
        Assert.False(ui.ctrls[0].activeSelf);
        Assert.True(ui.ctrls[1].activeSelf);
    }

    [Fact]
    public void GoodsCountCollectedOverTotal()
    {
        // The text shows collected goods over the level's total, which is one here.
        Assert.Equal("0/1", ui.goodText.text);
        Post("GoodChange");
        Assert.Equal("1/1", ui.goodText.text);
    }

    [Fact]
    public void PassengersDanceWalkBoardAndReleaseTheBus()
    {
        BusParkMission stop = GameObject.Find("BusStop").GetComponent<BusParkMission>();
        List<DancePeople> people = stop.list;
        Assert.Contains(people[1].people.state, people[1].danceArray);
        rule.userCar.canControl = false;
        // Over starts the passengers walking. Control is taken away first to check that the stop
        // hands it back.
        stop.SendMessage("Over");
        Assert.Equal("WalkSad", people[0].people.state);
        Engine.Step(2.06f);
        // After about 2.06 seconds the first passenger stands at z 4 and the police figure idles.
        // Half a second later the passenger and the park area are gone and control is back.
        Assert.Equal(4, people[0].transform.position.z, 3);
        Assert.Equal("IdleStand", people[0].police.state);
        Engine.Step(0.5f);
        Assert.False(people[0].gameObject.activeSelf || GameObject.Find("ParkArea") != null);
        Assert.True(rule.userCar.canControl);
        Assert.Equal("1/1", ui.goodText.text);

        // Sending the next passenger and parking shrinks the stop at once. Two seconds later it
        // and the first passenger are destroyed, which Unity reports as null. The count has gone
        // past the total, the door shows and the open door hides.
        stop.SendMessage("NextPeople");
        Engine.Step(1);
        stop.SendMessage("ParkOK", rule.userCar.gameObject);
        Assert.Equal(0, stop.transform.localScale.x);
        Engine.Step(2);
        Assert.True(stop == null && people[0] == null);
        Assert.Equal("3/1", ui.goodText.text);
        Assert.Equal(new float[] { 1, 0 }, new[] { Scale("Door"), Scale("OpenBusDoor") });
    }

    [Fact]
    public void ParkCompleteFadesToCamera2AndPlaysStretcher()
    {
        // Parking takes control away and fades to black within about half a second while switching
        // to Camera2. It then plays the stretcher animation and fades back in by about three
        // seconds.
        Post("ParkComplete");
        Assert.False(rule.userCar.canControl);
        Engine.Step(0.52f);
        Assert.Equal(1, rule.followCamera.fade.color.a, 3);
        Assert.Equal("Camera2", rule.followCamera.view.name);
        Engine.Step(1.5f);
        Assert.Equal("Dan", rule.userCar.GetComponentInChildren<Animator>().state);
        Engine.Step(1);
        Assert.Equal(0, rule.followCamera.fade.color.a, 3);
    }

    [Fact]
    public void WinShowsPanelStarsCoinsThenButtons()
    {
        // Saved level data in the Main singleton outlives tests, so the stars and the level 2
        // unlock are reset before they are checked.
        Main.Sington().GetNowLevelData(1).nowStars = 0;
        Main.Sington().GetNowLevelData(2).isunlcok = false;
        Post("MissionComplete");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1, Logged("Sound LevelComplete"));
        // After 2.5 seconds the game is frozen, the win panel and two of three stars show, and the
        // final panel is still hidden.
        Engine.Step(2.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new float[] { 1, 1, 1, 0, 0 }, new[] { Scale("win"), Scale("Star1"), Scale("Star2"), Scale("Star3"), Scale("winOver") });
        // Two stars at 100 each give 200. No goods collected at 250 each give 0. The total is 200.
        Assert.Equal(new[] { "200", "0", "200", "x2    x100", "x0    x250" },
            new[] { ui.starBonue.text, ui.timeBonus.text, ui.totalBonus.text, ui.starInfo.text, ui.timeInfo.text });
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        // The final panel shows by four seconds and its button one second after that.
        Engine.Step(1.5f);
        Assert.Equal(new float[] { 1, 0 }, new[] { Scale("winOver"), Scale("winOverButton") });
        Engine.Step(1);
        Assert.Equal(1, Scale("winOverButton"));
    }

    // A first win pays every star; a replay pays only stars beyond the best; the last level has no
    // next to unlock. Every good pays 250.
    [Theory]
    [InlineData(1, 0, 100, 300, 3)]
    [InlineData(1, 3, 50, 0, 3)]
    [InlineData(3, 0, 100, 600, 3)]
    public void StarAndCoinRules(int level, int best, float time, int starCoins, int bestAfter)
    {
        // The constructor built level 1, so the level is rebuilt for this row's level and started
        // again.
        user.nowlevel = level;
        rule = Program.Level();
        ui = rule.uiCtrl;
        Engine.Step(0.2f);
        Main.Sington().GetNowLevelData(level).nowStars = best;
        rule.time = time;
        // One good is collected, so the time bonus is 250. The second row already holds 3 stars,
        // so it pays nothing for stars and money ends at 250.
        Post("GoodChange");
        Post("MissionComplete");
        Engine.Step(2.02f);
        Assert.Equal("250", ui.timeBonus.text);
        Assert.Equal(starCoins + 250, user.money);
        Assert.Equal(bestAfter, Main.Sington().GetNowLevelData(level).nowStars);
    }
}
