/*
 * Checks the title menu, shop, quit dialog and road props, each in a scene the test loads or
 * builds from bare game objects. Make creates a game object named after the component type and
 * adds that component, so Find and Scale can locate it by that name. Each test advances simulated
 * time with Engine.Step, then checks scales, text, scene names, saved settings and counted log
 * lines.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class SceneTests : GameTest
{
    static T Make<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void TitleTogglesSettingsAndHelp()
    {
        // With mixer volume at 0, the sound toggle starts off while music stays on; OnSound(true)
        // sets the volume to 1.
        PersistentAudioSettings.MixerVolume = 0;
        Cover cover = Program.Cover();
        Engine.Step(0.4f);
        Assert.Equal(1, Scale("Cover"));
        Assert.False(cover.sound.isOn);
        Assert.True(cover.music.isOn);
        cover.OnSound(true);
        Assert.Equal(1, PersistentAudioSettings.MixerVolume);
        // The settings panel opens to scale 1 and a second call closes it, each within 0.4
        // seconds.
        cover.OnSetting();
        Engine.Step(0.4f);
        Assert.Equal(1, Scale("Setting"));
        cover.OnSetting();
        Engine.Step(0.4f);
        Assert.Equal(0, Scale("Setting"));
        cover.OnHelp();
        Engine.Step(2.1f);
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void PlayGoesToHelpFirstThenSceneSelect()
    {
        // With the first-time flag at 0, Play leads to Help. A second press from a new title scene
        // goes to scene select.
        PlayerPrefs.SetInt("FristTime", 0);
        Program.Cover().OnPlayer();
        Engine.Step(2.1f);
        Assert.Equal("Help", Application.loadedLevelName);
        Program.Cover().OnPlayer();
        Engine.Step(2.1f);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false, "Cover", 1)]
    [InlineData(true, "InGame", 1)]
    [InlineData(true, "Cover", 0)]
    public void MusicStartsSceneListUnlessItPlays(bool playing, string list, int starts)
    {
        // In the rows, a stopped player starts the Cover list. A playing InGame list is switched
        // to Cover and started. A playing Cover list is left alone.
        MasterAudio.OnlyPlaylistController.PlaylistState = (PlaylistController.PlaylistStates)(playing ? 1 : 0);
        MasterAudio.OnlyPlaylistController.PlaylistName = list;
        Program.Cover();
        Engine.Step(0.2f);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(starts, Logged("Playlist Cover plays"));
    }

    [Fact]
    public void CoinsShowBalanceAndOpenShop()
    {
        Program.Cover();
        // Money set after the scene is built must show in the coin text within the next half
        // second.
        user.money = 700;
        Engine.Step(0.5f);
        Assert.Equal("700", GameObject.Find("CoinsText").GetComponent<UnityEngine.UI.Text>().text);
        GameObject.Find("Coins").GetComponent<Coins>().OnShop();
        Engine.Step(2.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void ShopAddsCoinsAndStopsAdsOnlyWhenPaid()
    {
        BuyCashButton button = Make<BuyCashButton>();
        button.AddCoin = 1000;
        button.removeAd = true;
        ZallalinSDK sdk = ZallalinSDK.Instance();
        // The first purchase is unpaid, so no coins are added and the ad still shows. The paid
        // purchase adds 1000 and closes ads, so only one ad line is logged.
        button.ClickBuy();
        sdk.ShowInterstisialAdmob();
        Assert.Equal(0, user.money);
        sdk.answerPaid = true;
        button.ClickBuy();
        // The SDK instance is static and outlives the test, so its flags are set back to unpaid
        // with ads on.
        sdk.answerPaid = false;
        sdk.ShowInterstisialAdmob();
        sdk.adsClosed = false;
        Assert.Equal(1000, user.money);
        Assert.Equal(1, Logged("Ad shows"));
    }

    [Fact]
    public void QuitDialogQuitsOrCloses()
    {
        ExitGame dialog = Make<ExitGame>();
        dialog.Yes();
        Assert.Equal(1, Logged("Application quit"));
        // No destroys the dialog by the next frame, and a destroyed Unity object compares equal to
        // null.
        dialog.No();
        Engine.Step(0.02f);
        Assert.True(dialog == null);
    }

    [Fact]
    public void AICarTurnsAboutYAtMost100DegreesASecond()
    {
        Application.LoadLevel("Road");
        AICar car = Make<AICar>();
        Rigidbody body = car.gameObject.AddComponent<Rigidbody>();
        RoadPoint first = Make<RoadPoint>(), last = Make<RoadPoint>();
        // The first point is 2 units away and is reached within the half second, so the car moves
        // on to the last point. That point sits 10 units higher, yet the car turns only about y
        // and keeps pitch and roll at zero, moving at speed 10.
        first.transform.position = new Vector3(0, 0, 2);
        last.transform.position = new Vector3(-30, 10, 0);
        car.point = first;
        first.next = last;
        Engine.Step(0.5f);
        Assert.Same(last, car.point);
        Assert.Equal(312, car.transform.eulerAngles.y, 0);
        Assert.Equal(0, car.transform.eulerAngles.x + car.transform.eulerAngles.z, 3);
        Assert.Equal(10, body.velocity.magnitude, 3);
        // The last point is moved just ahead for one step so the car reaches it, then moved away.
        // With no next point the car keeps its heading.
        last.transform.position = car.transform.position + car.transform.forward;
        Engine.Step(0.02f);
        last.transform.position = Vector3.zero;
        Engine.Step(0.5f);
        Assert.Null(car.point);
        Assert.Equal(312, car.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void TurnLightFadesOnTurningSideWhileDriving()
    {
        Application.LoadLevel("Road");
        SpriteRenderer right = Make<SpriteRenderer>(), left = Make<SpriteRenderer>();
        right.gameObject.AddComponent<BackLight>().isRight = true;
        left.gameObject.AddComponent<BackLight>();
        // Driving forward while steering right lights the right lamp and leaves the left one dark.
        // Stopping fades the right lamp out within a second.
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Engine.Step(1);
        Assert.Equal(new[] { 1f, 0 }, new[] { right.color.a, left.color.a }, (a, b) => System.Math.Abs(a - b) < 0.01);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Engine.Step(1);
        Assert.InRange(right.color.a, 0, 0.01f);
    }

    [Fact]
    public void AlarmLampAndColorDoorCycleTheirColours()
    {
        Application.LoadLevel("Road");
        LensFlare flare = Make<AlarmLamp>().light = Make<LensFlare>();
        Material door = Make<ColorDoor>().gameObject.AddComponent<Renderer>().material;
        // Red, green and yellow at half strength give r plus twice g of 0.5, 1 and 1.5. That sum
        // identifies the door's colour at each 0.3-second step while the flare's green alternates
        // between 0 and 1.
        Color[] colors = { Color.red * 0.5f, Color.green * 0.5f, Color.yellow * 0.5f, Color.red * 0.5f };
        for (int i = 0; i < 4; i++)
        {
            Engine.Step(0.3f);
            Assert.Equal(i % 2, flare.color.g, 2);
            Assert.Equal(colors[i].r + colors[i].g * 2, door.color.r + door.color.g * 2, 2);
        }
    }
}
