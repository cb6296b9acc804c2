using System.Net.Http;
using UnityEngine;
using Xunit;

public class PeopleTests : Play
{
    /// <summary>
    /// The client is shared by every test. Other only reaches a server once LoadHall or StartServer
    /// has started one.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    // What another visitor's client sends the server.
    string Other(string path) => client.GetStringAsync(Server.Url + path).Result;

    [Fact]
    public void OtherVisitorsOfTheHallAppearWalkAndJump()
    {
        LoadHall();
        Other("position?userId=8&expoId=1001&type=2&position=1,0,2,0,90,0,f,2,ok,\\u5f20\\u4e09,end");
        // 3.1 s lets the own pose go out at least once and the other's pose come back.
        Run("wait 3.1");
        Assert.Contains("position?userId=7&expoId=1001&type=2&position=-2.5,-0.05,-2.5,0,0,0,m,", ServerLog.ToString());
        GameObject other = GameObject.Find("8");
        Assert.True(new Vector3(1, 0, 2) == other.transform.position);
        Assert.Equal(90, other.transform.eulerAngles.y, 2);
        Assert.Equal((8L, "张三"), (other.GetComponent<OtherUser>().userID, other.GetComponent<OtherUser>().name));
        Assert.Equal(new[] { "woman_3", "skirt_3" }, System.Array.ConvertAll(other.transform.GetChild(1).GetComponent<Renderer>().materials, m => m.mainTexture.name));
        // The count is 2: the visitor plus user 8.
        Assert.Equal("在线人数\n2", Component<UnityEngine.UI.Text>("PeopleOnLine").text);
        Assert.Equal("1", PavTest.myLine);

        // 8 units: it walks there at a walking pace; 25 units: it is there at once; 0.3: it stays.
        Other("position?userId=8&expoId=1001&type=2&position=1,0,10,0,90,0,f,2,ok,x,end");
        Run("wait 3");
        // After 3 s of an 8-unit walk, the speed parameter is 1 and z lies strictly between the
        // start and the target.
        Assert.Equal(1, other.GetComponent<Animator>().GetFloat("speed"));
        Assert.InRange(other.transform.position.z, 2f, 9.99f);
        Run("wait 4");
        // After 7 s in all, the avatar has arrived and the speed has dropped back to 0.
        Assert.True(new Vector3(1, 0, 10) == other.transform.position);
        Assert.Equal(0, other.GetComponent<Animator>().GetFloat("speed"));
        // From z 10 to -20.5 is 30.5 units, and 3 s later the avatar stands exactly there.
        Other("position?userId=8&expoId=1001&type=2&position=1,0,-20.5,0,90,0,f,2,ok,x,end");
        Run("wait 3");
        Assert.True(new Vector3(1, 0, -20.5f) == other.transform.position);
        // A change of x from 1 to 1.3 leaves the avatar at x 1.
        Other("position?userId=8&expoId=1001&type=2&position=1.3,0,-20.5,0,90,0,f,2,ok,x,end");
        Run("wait 3");
        Assert.True(new Vector3(1, 0, -20.5f) == other.transform.position);
    }

    [Fact]
    public void AVisitorComingBackIntoTheHallSendsThePoseAndSeesTheOthersAgain()
    {
        LoadHall();
        Other("position?userId=8&expoId=1001&type=2&position=1,0,2,0,90,0,f,2,ok,Eve,end");
        Run("wait 3.1");
        // Split gives the number of own pose sends plus one. Only the growth of this count
        // matters.
        int sent = ServerLog.ToString().Split("position?userId=7&expoId=1001&type=2").Length;
        // Server is already set, so the hall reloads against the same running server and its
        // stored poses.
        LoadHall();
        Run("wait 3.1");
        Assert.True(ServerLog.ToString().Split("position?userId=7&expoId=1001&type=2").Length > sent);
        Assert.NotNull(GameObject.Find("8"));
        Assert.Equal("在线人数\n2", Component<UnityEngine.UI.Text>("PeopleOnLine").text);
    }

    [Fact]
    public void UnderACommaLocalePosesGoAndComeWithADot()
    {
        InCommaLocale(() =>
        {
            LoadHall();
            // The other's pose is written with dots, as any client sends it.
            Other("position?userId=8&expoId=1001&type=2&position=1.5,0,2.5,0,90,0,f,2,ok,Eve,end");
            Run("wait 4");
            // The own pose still goes out with dots, not commas.
            Assert.Contains("type=2&position=-2.5,-0.05,-2.5,0,0,0,m,", ServerLog.ToString());
            Assert.True(new Vector3(1.5f, 0, 2.5f) == GameObject.Find("8").transform.position);
        });
    }

    [Fact]
    public void EachReplyEntrySpawnsAManOrAWomanByItsNameOrIsSkipped()
    {
        // No server is started. The reply is set by hand on the next line and fed to Ha directly.
        Run("scene Pavilion", "wait 0.1");
        // Outfit numbers 0 and 1 map to man_1 and man_2. The empty gender of user 22 comes out as
        // a man. A position of "unknown" spawns nothing.
        PPlayerInfo.other = "{\"object\":[{\"userId\":21,\"position\":\"0,0,1,0,0,0,m,0,ok,Bob,end\"}," +
            "{\"userId\":22,\"position\":\"0,0,2,0,0,0,,1,ok,\\\\u674e\\\\u56db,end\"},{\"userId\":23,\"position\":\"0,0,3,0,0,0,f,0,ok,Eve,end\"}," +
            "{\"userId\":24,\"position\":\"unknown\"}]}";
        Component<POtherMove>("OnLine").Ha();
        Assert.Equal(("Bob", "man_1"), (GameObject.Find("21").GetComponent<OtherUser>().name, GameObject.Find("21").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name));
        Assert.Equal(("李四", "man_2"), (GameObject.Find("22").GetComponent<OtherUser>().name, GameObject.Find("22").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name));
        Assert.Equal(("Eve", "woman_1"), (GameObject.Find("23").GetComponent<OtherUser>().name, GameObject.Find("23").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name));
        Assert.Null(GameObject.Find("24"));
        Assert.Equal(5, PeopleOnLine.size);
    }

    [Fact]
    public void TheStreetSendsThePoseWithTypeOneAndKeepsTheLine()
    {
        StartServer();
        // The user line sets the id, name, gender and expo, here 798 in place of a hall.
        Run("scene Block", "user 7 Alice m 798", "wait 1.1");
        Assert.Equal("1", MyTest.myLine);
        Other("position?userId=9&expoId=798&type=1&position=5,0,5,0,0,0,m,0,ok,Carl,end");
        // In the street, the pose goes out with type=1 from the origin. The hall uses type=2.
        Run("send Message MyStart", "wait 3.1");
        Assert.Contains("position?userId=7&expoId=798&type=1&position=0,-0.05,0,0,0,0,m,", ServerLog.ToString());
        // The server's reply listing user 9 is kept in PlayerInfo.other.
        Assert.Contains("\"userId\":9", PlayerInfo.other);
    }

    [Fact]
    public void GreetingsGoToTheChosenVisitorAndComeBackAsAPopUp()
    {
        LoadHall();
        Other("position?userId=8&expoId=1001&type=2&position=-2.5,0,1,0,180,0,m,0,ok,Bob,end");
        Run("wait 3.1", "send HelloUI HelloA", "wait 0.1");
        Assert.NotNull(GameObject.Find("HelloHint"));
        // The tap aims one unit above the avatar's feet, so it lands on its body.
        Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find("8").transform.position + Vector3.up);
        Tap(at);
        Assert.Equal((true, 8L), (SayHello.isSelected, SayHello.iD));
        Assert.Null(GameObject.Find("HelloHint"));
        Assert.NotNull(GameObject.Find("SayButton"));
        Run("send HelloUI He", "wait 0.1");
        Assert.Null(GameObject.Find("SayButton"));
        // The greeting is stored on the server for user 8, with 7 as the sender.
        Assert.Contains("\"senduserId\":7", Other("hello/receive?userId=8"));
        Run("wait 4");
        Assert.False(SayHello.isSelected);

        // Now user 8 greets 7. Within 3 s the popup names the sender.
        Other("hello/send?userId=8&receiveuserId=7&type=1");
        Run("wait 3");
        Assert.Equal("Bob刚刚向您打招呼", Component<UnityEngine.UI.Text>("HelloText").text);
        // Answering turns the two to face each other. Bob stands straight along +z from the
        // visitor, so the visitor turns to 0° and Bob to 180°.
        Run("send HelloUI Hello");
        Assert.Equal(0, GameObject.Find("FirstPlayer").transform.eulerAngles.y, 1);
        Assert.Equal(180, GameObject.Find("8").transform.eulerAngles.y, 1);
        Assert.True(HelloMen.isHello && OPlayerMove.isH);
        Run("wait 3.1");
        Assert.Null(GameObject.Find("HelloPopup"));
        Assert.False(HelloMen.isHello);

        // Play's constructor does not reset this static, so it is set back to null at the end.
        Internationalization.inter = "en";
        Other("hello/send?userId=8&receiveuserId=7&type=1");
        Run("wait 3");
        Assert.Equal("Bob just greeted you!", Component<UnityEngine.UI.Text>("HelloText").text);
        Internationalization.inter = null;
    }

    [Fact]
    public void TheOutfitIsPickedOnceAndDressesTheOwnAvatar()
    {
        Run("scene Pavilion", "wait 0.1");
        // PlayerPrefs were cleared in Play's constructor, so this first load picks the number.
        int number = PlayerPrefs.GetInt("number");
        Assert.InRange(number, 1, 3);
        // The scene is loaded a second time and the picked number stays. The own avatar then wears
        // man_ with that number.
        Run("scene Pavilion", "wait 0.1", "user 7 Alice m 1001", "send Perspective ChangePlayer", "wait 0.1");
        Assert.Equal(number, PlayerPrefs.GetInt("number"));
        Assert.Equal("man_" + number, Component<Renderer>("ManBody").material.mainTexture.name);
        // The first ChangePlayer switches back, the user becomes f, and the next one shows the
        // woman body.
        Run("send Perspective ChangePlayer", "user 7 Alice f 1001", "send Perspective ChangePlayer", "wait 0.1");
        Assert.Equal(new[] { "woman_" + number, "skirt_" + number }, System.Array.ConvertAll(Component<Renderer>("WomanBody").materials, m => m.mainTexture.name));
    }
}
