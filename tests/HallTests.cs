/*
 * Tests how a hall or the street is opened and built from the server's data. The tests start
 * scenes with Run and can replace served files through StartServer. They then check the boards,
 * frames, textures, furniture and music of the built hall. They also check the requests in
 * ServerLog and the lines in Printed or in the native output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests : Play
{
    [Fact]
    public void LoadCreateOpensTheHallForTwoAndTheStreetOtherwise()
    {
        Run("scene Start", "send Start LoadCreate 2", "wait 0.1");
        Assert.Equal("Pavilion", Application.loadedLevelName);
        Run("scene Start", "send Start LoadCreate 5", "wait 0.1");
        Assert.Equal("Block", Application.loadedLevelName);
    }

    [Fact]
    public void NullScenesReturnsToTheIosAppAndMapsLikeLoadCreate()
    {
        // NativeOutput runs the action and returns the native lines it produced. Here that is the
        // iOS bridge's _Return with an empty argument.
        string native = NativeOutput(() => Run("scene NullScenes", "wait 0.1"));
        Assert.Contains("[ios] _Return(\"\")", native);
        Run("send NullScenes LoadScenes 2", "wait 0.1");
        Assert.Equal("Pavilion", Application.loadedLevelName);
        Run("scene NullScenes", "send NullScenes LoadScenes 1", "wait 0.1");
        Assert.Equal("Block", Application.loadedLevelName);
    }

    [Fact]
    public void BasisDataLoadBuildsTheHallFromTheServer()
    {
        LoadHall();
        Transform picture = GameObject.Find("Picture").transform;
        Assert.Equal(new[] { "a1", "a2", "a3", "v1" }, picture.Cast<Transform>().Select(t => t.name));
        // The long side is 1.3: landscape, portrait, square.
        Assert.Equal(new Vector3(1, 1.3f, 0.65f), picture.GetChild(0).GetChild(0).localScale);
        Assert.Equal(new Vector3(1, 0.65f, 1.3f), picture.GetChild(1).GetChild(0).localScale);
        Assert.Equal(new Vector3(1, 1.3f, 1.3f), picture.GetChild(2).GetChild(0).localScale);
        foreach (Transform board in picture)
            Assert.Equal(new[] { "up", "Down", "Left", "Right" }, board.GetChild(0).Cast<Transform>().Select(t => t.name).Where(n => n.Length < 6));
        // PicList has five entries for the four boards, and the last one is null4.
        Assert.Equal(new[] { "a1", "a2", "a3", "v1", "null4" }, DataClass.Initialize().PicList);
        // Pushed textures first, the default folders for the rest.
        string Texture(string piece) => Component<Renderer>(piece).sharedMaterial.mainTexture?.name;
        Assert.Equal(new[] { "W_01.jpg", "W_02.jpg", "W_03.jpg", "OS_01_floor01.jpg", "OS_01_floor02.jpg" },
            new[] { "Wall_01", "Wall_02", "Wall_03", "Floor_01", "Floor_02" }.Select(Texture));
        Assert.Equal(new Vector3(2, 0, 2), GameObject.Find("chair").transform.position);
        Assert.NotNull(GameObject.Find("table"));
        Assert.True(Component<AudioSource>("Audio Source").isPlaying);
        Assert.True(Component<UnityEngine.UI.Button>("EnterButton").interactable);
        // The position report with user 7, expo 1001 and type 2 reaches the server within three
        // seconds.
        Run("wait 3");
        Assert.Contains("position?userId=7&expoId=1001&type=2", ServerLog.ToString());
        Run("send LoadData showButton");
        Assert.Null(GameObject.Find("Loading"));
        Assert.NotNull(GameObject.Find("LeftJoystick"));
        Assert.DoesNotContain("Exception", Printed);
    }

    [Fact]
    public void APieceOrFrameTheServerCannotGiveIsLeftOutAndTheRestLoads()
    {
        // A piece with no bundle, and a frame (for a2) that the server lists without its files.
        StartServer(("hall/h1001.json", HallWith("[{\"name\":\"lamp\",\"position\":\"0,0,0\",\"rotation\":\"0,0,0\"},{\"name\":\"chair\",\"position\":\"2,0,2\",\"rotation\":\"0,45,0\"}]")),
            ("frames.json", "{\"94\":\"F_os_01\",\"95\":\"F_os_02\",\"96\":\"F_os_03\"}"),
            ("expo/1001.json", Data("expo/1001.json").Replace("\"95\"", "\"96\"")));
        LoadHall();
        Assert.DoesNotContain("Exception", Printed);
        Assert.Null(GameObject.Find("lamp"));
        Assert.NotNull(GameObject.Find("chair"));
        Transform picture = GameObject.Find("Picture").transform;
        Assert.Equal(new[] { "a1", "a2", "a3", "v1" }, picture.Cast<Transform>().Select(t => t.name));
        // a2, the second board, gets no frame pieces; every other board gets all four.
        Assert.Equal(new[] { 4, 0, 4, 4 }, picture.Cast<Transform>().Select(b => b.GetChild(0).Cast<Transform>().Count(t => t.name.Length < 6)));
        Assert.True(Component<AudioSource>("Audio Source").isPlaying);
    }

    [Fact]
    public void ASecondLoadTakesModelAndFurnitureFromTheCache()
    {
        LoadHall();
        // The second load fetches neither the hall bundle nor the chair bundle again, yet it
        // builds the same hall.
        LoadHall();
        string log = ServerLog.ToString();
        Assert.Single(log.Split('\n'), l => l.Contains("hall1001.assetbundle"));
        Assert.Single(log.Split('\n'), l => l.Contains("chair.assetbundle"));
        Assert.Equal(4, GameObject.Find("Picture").transform.childCount);
        Assert.NotNull(GameObject.Find("chair"));
        Assert.True(Component<AudioSource>("Audio Source").isPlaying);
    }

    [Fact]
    public void AnExpoTheServerDoesNotKnowStopsAtTheBasisData()
    {
        StartServer();
        Run("scene Pavilion", "wait 0.1", "send LoadData BasisDataLoad 9999", "wait 1");
        Assert.Contains("加载基础数据出错", Printed);
        // When the expo is unknown, no model is set and the hall itself is never requested.
        Assert.Null(DataClass.Initialize().Model);
        Assert.DoesNotContain("hall?id", ServerLog.ToString());
    }
}
