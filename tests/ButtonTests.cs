/*
 * Checks the buttons of the hall and the street from outside. Each test loads a scene and feeds
 * text commands to Run. It then checks what was printed to Printed, which requests ServerLog
 * shows, which objects GameObject.Find sees and which scene is loaded. Printed keeps every line
 * from earlier steps, so some checks count occurrences instead of looking for a single line.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : Play
{
    /// <summary>
    /// Taps the screen point where the object's pivot projects through Camera.main, so the object
    /// has to be in that camera's view when this is called.
    /// </summary>
    static void Tap(GameObject target) => Tap(Camera.main.WorldToScreenPoint(target.transform.position));

    [Fact]
    public void TheHallsButtonsReachTheHostAppOrTheScene()
    {
        LoadHall();
        Run("send LoadData showButton");
        Tap(GameObject.Find("a1"));
        Run("wait 1", "send Canvas PicMenuClose x");
        // Each pair is a Canvas message and the bridge line it has to print. The first five carry
        // 测试 or 1 as their argument; the last two carry a1, the board tapped above.
        foreach (var (button, heard) in new[] { ("OpenUserList", "OpenUserList(\"测试\")"), ("OpenPhotoFrameList", "OpenPhotoFrameList(\"测试\")"),
            ("OpenPictureList", "OpenPictureList(\"测试\")"), ("OpenMessage", "OpenMessage(\"测试\")"), ("ThumbUp", "ThumbUp(\"1\")"),
            ("OpenArtInfo", "OpenArtInfo(\"a1\")"), ("OpenMall", "OpenMall(\"a1\")") })
        {
            Run("send Canvas " + button);
            Assert.Contains("[android] " + heard, Printed);
        }
        Assert.Null(GameObject.Find("MenuPanel"));
        Run("send Canvas ShowMenu");
        Assert.NotNull(GameObject.Find("MenuPanel"));
        Assert.NotNull(GameObject.Find("LeftJoystick"));
        Run("send Canvas IsMy true");
        Assert.Null(GameObject.Find("Menu1"));
        Run("send Canvas IsMy false");
        Assert.Null(GameObject.Find("Menu"));

        Run("send Canvas PictureTest3", "send Canvas PhotoFreameTest", "wait 0.6");
        Assert.StartsWith("OS_01_floor0", GameObject.Find("Floor_01").GetComponent<testSaveName>().name);
        Assert.Equal("a1", GameObject.Find("TemporaryPicture").transform.GetChild(0).name);
        Run("send Canvas PhotoFreameTest1", "wait 0.1");
        // The save reports the hall's expo id, 1001.
        Assert.Contains("[android] SaveOk(\"1001\")", Printed);

        Run("send Canvas Finish");
        // Finish is not printed in the same step as the message. A tenth of a second later, the
        // exit request with userId, expoId and type is in the server log, and Finish has been
        // printed with an empty argument.
        Assert.DoesNotContain("[android] Finish", Printed);
        Run("wait 0.1");
        Assert.Contains("exit?userId=7&expoId=1001&type=2&position=", ServerLog.ToString());
        Assert.Contains("[android] Finish(\"\")", Printed);
        // Split gives one piece more than there are matches, and only the difference is used, so
        // exactly two more Finish lines are expected after FinishExit and ExitCheck.
        int finishes = Printed.Split("[android] Finish(").Length;
        Run("send Canvas FinishExit", "send Canvas ExitCheck");
        Assert.Equal(finishes + 2, Printed.Split("[android] Finish(").Length);
        Run("send Canvas ReturnJiejing", "wait 0.1");
        Assert.Equal("Block_798", Application.loadedLevelName);
    }

    [Fact]
    public void TheChatRoomIsTheHallsOrTheStreetsAsTheSceneSays()
    {
        LoadHall();
        Run("send Canvas OpenChatRoom", "wait 0.1");
        Assert.Contains("[android] OpenChatRoom(\"{\"chatRoomId\":\"room-2-1001\",\"expoId\":\"1001\",\"type\":\"2\"}\")", Printed);
        Run("scene Block", "send UI OpenChatRoom", "wait 0.1");
        Assert.Contains("[android] OpenChatRoom(\"{\"chatRoomId\":\"room-1-798\",\"expoId\":\"798\",\"type\":\"1\"}\")", Printed);
        // After the switch to Block, UserData holds the street's expo 798 and type 1, the same
        // values the room id was built from.
        Assert.Equal(("798", "1"), (UserData.Initialize().ExpoId, UserData.Initialize().Type));
    }

    [Fact]
    public void VideoBoardsPlayAndStopAndTheMusicMakesWay()
    {
        LoadHall();
        AudioSource music = Component<AudioSource>("Audio Source");
        Run("send LoadData PauseMusic x");
        Assert.False(music.isPlaying);
        Run("send LoadData PlayMusic x");
        Assert.True(music.isPlaying);

        GameObject icon = GameObject.Find("PlayIcon");
        MediaPlayerCtrl video = icon.transform.parent.GetComponent<MediaPlayerCtrl>();
        Tap(icon);
        // Only the last six characters of the file name are compared, so the folder the video
        // comes from does not matter.
        Assert.Equal((MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, "v1.mp4"), (video.GetCurrentState(), video.m_strFileName.Substring(video.m_strFileName.Length - 6)));
        Assert.False(music.isPlaying);
        Assert.False(icon.GetComponent<SpriteRenderer>().enabled);
        Tap(icon);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, video.GetCurrentState());
        Assert.True(music.isPlaying);
        Assert.True(icon.GetComponent<SpriteRenderer>().enabled);

        // A video that ends brings the music back.
        Tap(icon);
        // Waiting for the video's full length lets it reach END.
        Run($"wait {video.Length}");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.END, video.GetCurrentState());
        Assert.True(music.isPlaying);
        Assert.True(icon.GetComponent<SpriteRenderer>().enabled);

        // A click on a second video board stops the first.
        GameObject second = (GameObject)Object.Instantiate(Resources.Load("videohuaban"), GameObject.Find("Slot4").transform.position, Quaternion.Euler(0, 90, 0));
        // The first video is at END here, so this tap starts it again, which gives the tap on the
        // second board something to stop.
        Tap(icon);
        Tap(second.transform.GetChild(0).GetChild(0).gameObject);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, video.GetCurrentState());
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, second.transform.GetChild(0).GetComponent<MediaPlayerCtrl>().GetCurrentState());
        // The stopped first board leaves the music paused for the second; music the app pauses stays paused.
        Run("wait 0.1");
        Assert.False(music.isPlaying);
        Tap(second.transform.GetChild(0).GetChild(0).gameObject);
        Assert.True(music.isPlaying);
        Run("send LoadData PauseMusic x", "wait 0.1");
        Assert.False(music.isPlaying);
    }
}
