/*
 * Tests walking and looking in the hall and the street with sticks, keys, mouse, touches and map
 * taps fed through Run. It also covers the switch between first and third person, the street's map
 * and model view, and its small buttons. Rates come from timed steps: a control is held for a
 * known time, then the change in position or angle is checked. TargetPosition keeps the walk set
 * by a map tap in static fields, which these tests read and set directly.
 */
using UnityEngine;
using Xunit;

public class MoveTests : Play
{
    static Transform Find(string name) => GameObject.Find(name).transform;

    [Fact]
    public void TheSticksWalkAndLookAndThePerspectiveSwitchesBySex()
    {
        Run("scene Pavilion", "wait 0.1", "user 7 Alice m 1001", "send LoadData showButton");
        Transform player = Find("FirstPlayer"), camera = Find("Main Camera");
        Vector3 start = player.position;
        // Under 0.1 each stick axis does nothing.
        Run("stick left 0.05 0.05", "stick right 0.05 -0.05", "wait 0.5");
        Assert.True(start == player.position && player.eulerAngles == Vector3.zero && camera.localEulerAngles == Vector3.zero);
        // The left stick's 0.05 sideways is under the dead zone, so one second at full forward
        // moves exactly 2 units along z. The right stick at (1, 0.5) for one second turns 25
        // degrees and tilts the camera up 12.5, which reads as 360 - 12.5.
        Run("stick left 0.05 1", "wait 1", "stick left 0 0", "stick right 1 0.5", "wait 1", "stick right 0 0");
        Assert.True(start + new Vector3(0, 0, 2) == player.position);
        Assert.Equal(25, player.eulerAngles.y, 1);
        Assert.Equal(360 - 12.5f, camera.localEulerAngles.x, 1);

        Run("send Perspective ChangePlayer", "wait 0.1");
        Transform man = Find("ManPlayer");
        Assert.Null(GameObject.Find("FirstPlayer"));
        // The third-person figure takes the first-person player's place and heading. The camera
        // moves onto the figure, 1.5 up and 3 behind.
        Assert.True(player.position == man.position && camera.parent == man);
        Assert.Equal(25, man.eulerAngles.y, 1);
        Assert.True(new Vector3(0, 1.5f, -3) == camera.localPosition);
        Run("stick left 0.5 1", "wait 1", "stick left 0 0");
        // Half the stick sideways for one second adds 25 degrees in this view, from 25 to 50,
        // while the forward push moves the figure about 2 units.
        Assert.Equal(50, man.eulerAngles.y, 1);
        Assert.InRange(Vector3.Distance(player.position, man.position), 1.9f, 2.1f);
        Run("stick left 0 -1", "wait 0.1");
        Assert.Equal(-1, man.GetComponent<Animator>().GetFloat("speed"));
        Run("stick left 0 0", "send Perspective ChangePlayer", "wait 0.1");
        // Back in first person, the player stands at the figure's spot with the camera 1.76 above
        // the player's origin.
        Assert.True(player.position == man.position && camera.parent == player && new Vector3(0, 1.76f, 0) == camera.localPosition);
        Assert.Equal(50, player.eulerAngles.y, 1);

        Run("user 7 Alice f 1001", "send Perspective ChangePlayer", "wait 0.1");
        Assert.NotNull(GameObject.Find("WomanPlayer"));
        // With sex f, the switch brings WomanPlayer instead, and HelloCamera sits one unit above
        // it.
        Assert.True(Find("HelloCamera").position == Find("WomanPlayer").position + Vector3.up);
    }

    [Fact]
    public void KeysWalkAndTurnAndTheRightButtonLocksTheCursor()
    {
        Run("scene Block", "wait 0.1");
        Transform player = Find("FirstPlayer");
        // Holding d for 0.9 seconds turns 90 degrees, which is 100 per second. Holding w for 0.5
        // seconds then walks 2.5 units along the new heading, +x, which is 5 per second.
        Run("key d down", "wait 0.9", "key d up", "key w down", "wait 0.5", "key w up", "wait 0.1");
        Assert.Equal(90, player.eulerAngles.y, 1);
        Assert.True(new Vector3(2.5f, 0, 0) == player.position);
        Run("key a down", "wait 0.9", "key a up", "key s down", "wait 0.5", "key s up", "wait 0.1");
        Assert.Equal(0, player.eulerAngles.y, 1);
        // Holding a turns back to 0, and holding s walks backwards along -z by the same 2.5.
        Assert.True(new Vector3(2.5f, 0, -2.5f) == player.position);
        // Holding the right button (1) locks and hides the cursor; releasing it frees and shows
        // the cursor again.
        Run("press 1", "wait 0.1");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Run("release 1", "wait 0.1");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void TheStreetMapPansAgainstADragWithinItsLimitsAndATapSetsTheWalk()
    {
        StartServer();
        Run("scene Block", "user 7 Alice m 798", "wait 0.1", "send Message MyStart", "wait 0.2");
        // While the map is closed a tap on the street sets no walk.
        Tap(new Vector3(700, 200));
        Run("send DrawJoy Draw");
        Assert.False(TargetPosition.isFinding);
        Transform map = Find("MapCamera"), player = Find("FirstPlayer");
        Assert.NotNull(GameObject.Find("MapPanel"));
        Assert.Null(GameObject.Find("LeftJoystick"));
        Run("mouse 640 360", "press", "wait 0.05", "mouse 740 360", "wait 0.3", "release", "wait 0.1");
        // A 100-pixel drag to the right moves the map camera 20 units the other way, which is 0.2
        // per pixel.
        Assert.Equal(-20, map.position.x, 1);
        Assert.False(TargetPosition.isFinding);
        // Past the limit x (-40) it pans no further.
        for (int i = 0; i < 3; i++) Run("mouse 640 360", "press", "wait 0.05", "mouse 740 360", "wait 0.3", "release", "wait 0.1");
        Assert.Equal(-40, map.position.x, 1);
        Run("send DrawJoy DrawOut", "send DrawJoy Draw");

        // A tap on a hall is not a tap on Ground; a tap on Ground behind the hall walks the player there through it.
        Vector3 hall = map.GetComponent<Camera>().WorldToScreenPoint(new Vector3(10, 2, 10));
        Tap(hall);
        Assert.False(TargetPosition.isFinding);
        Vector3 beyond = map.GetComponent<Camera>().WorldToScreenPoint(new Vector3(14, 0, 14));
        Tap(beyond);
        Assert.True(TargetPosition.isFinding);
        Assert.Null(GameObject.Find("MapPanel"));
        Assert.NotNull(GameObject.Find("LeftJoystick"));
        Run("wait 4.5");
        Assert.False(TargetPosition.isFinding);
        // Within 4.5 seconds the player stands within 0.1 of the tapped point. The street scene is
        // still loaded even though the way led through the hall.
        Assert.InRange(Vector3.Distance(player.position, new Vector3(14, 0, 14)), 0, 0.1f);
        Assert.Equal("Block", Application.loadedLevelName);

        Run("send MayFar Far", "send MayFar Far");
        Assert.Equal(110, map.GetComponent<Camera>().fieldOfView);
        Run("send MayFar Far");
        Assert.Equal(30, map.GetComponent<Camera>().fieldOfView);
        Run("send MayFar Near");
        Assert.Equal(110, map.GetComponent<Camera>().fieldOfView);

        Run("send FindWay GetBuildingList", "send ToTower Goto");
        // Goto puts the player 0.1 above Roof with heading 0, and a second GetBuildingList closes
        // the list.
        Assert.True(Find("Roof").position + new Vector3(0, 0.1f, 0) == player.position);
        Assert.Equal(0, player.eulerAngles.y, 1);
        Run("send FindWay GetBuildingList");
        Assert.Null(GameObject.Find("BuildingList"));
    }

    [Fact]
    public void PinchesZoomAndOneFingerPansTheModelView()
    {
        Run("scene Block", "wait 0.1");
        Transform view = Find("ModelCamera");
        // The fingers start 80 pixels apart and spread to 280, and the camera's z ends between -15
        // and -5.
        Run("touch 600 360 680 360", "wait 0.02", "touch 500 360 780 360", "wait 0.02");
        Assert.InRange(view.position.z, -15f, -5f);
        // A hundred more spreading steps push the camera to its near limit of about -5.
        for (int i = 0; i < 100; i++) Run($"touch {500 - i} 360 {780 + i} 360", "wait 0.02");
        Assert.InRange(view.position.z, -5.5f, -5f);
        // Closing the fingers over a hundred steps takes the camera back to its far limit of about
        // -15.
        for (int i = 0; i < 100; i++) Run($"touch {400 + i} 360 {880 - i} 360", "wait 0.02");
        Assert.InRange(view.position.z, -15f, -14.5f);
        // A bare touch lifts all fingers, so the single finger that follows starts afresh. Moving
        // it 50 pixels to the right moves the view 1 unit left, which is 0.02 per pixel.
        Run("touch", "wait 0.02", "touch 640 360", "wait 0.02", "touch 690 360", "wait 0.02");
        Assert.Equal(-1, view.position.x, 2);
    }

    [Fact]
    public void TheHallViewPansWhileAModelIsShownAndNoPieceIsEdited()
    {
        LoadHall();
        Transform view = Find("MapView");
        Run("mouse 640 360", "press", "wait 0.05", "mouse 740 360", "wait 0.1", "release", "wait 0.1");
        // Right after loading, the drag leaves MapView at the origin. It pans only after a piece
        // is placed and isEditorFurniture is cleared.
        Assert.True(view.position == Vector3.zero);
        Run("send Canvas OnFurniture chair", "wait 0.6");
        DataClass.Initialize().isEditorFurniture = false;
        Run("mouse 640 360", "press", "wait 0.05", "mouse 740 360", "wait 0.1", "release", "wait 0.1");
        Assert.InRange(view.position.x, -10f, -0.5f);
    }

    [Fact]
    public void WalkingIntoAHallOpensItAndTheStreetKeepsTheSpot()
    {
        // With no server the street is not built and its loading panel stays.
        Run("scene Block", "user 7 Alice m 798", "wait 0.1", "send Message MyStart", "wait 0.2");
        Assert.NotNull(GameObject.Find("StreetLoading"));
        Assert.DoesNotContain("Exception", Printed);

        StartServer();
        Run("scene Block", "user 7 Alice m 798", "wait 0.1", "send Message MyStart", "wait 0.2");
        Assert.Null(GameObject.Find("StreetLoading"));
        Assert.NotNull(GameObject.Find("StreetUI"));
        Transform player = Find("FirstPlayer");
        player.position = new Vector3(10, 0, 7);
        Run("key w down", "wait 0.2", "key w up");
        // A step forward from (10, 0, 7) enters hall 1001. The app is told to go there, the street
        // reports its exit with expo 798 and type 1, and Finish is printed. Pavilion loads a tenth
        // of a second later.
        Assert.Contains("[android] GoToExpo(\"1001,Block\")", Printed);
        Assert.Contains("exit?userId=7&expoId=798&type=1", ServerLog.ToString());
        Assert.Contains("[android] Finish(\"\")", Printed);
        Run("wait 0.1");
        Assert.Equal("Pavilion", Application.loadedLevelName);

        Run("scene Start", "send Start LoadCreate 5", "wait 0.1", "send Message MyStart", "wait 0.1");
        // Back on the street, the player starts at (10, 1, 5), two units back on z from the entry
        // spot and one up. Across both loads, the street's bundle was fetched only once.
        Assert.True(new Vector3(10, 1, 5) == Find("FirstPlayer").position);
        Assert.Single(ServerLog.ToString().Split('\n'), l => l.Contains("798.assetbundle"));

        // While walking to a tapped spot, halls on the way are passed by.
        TargetPosition.target = new Vector3(10, 0, 14);
        TargetPosition.isFinding = true;
        // With isFinding set, the walk toward (10, 0, 14) ends within 2.5 seconds without opening
        // a hall.
        Run("wait 2.5");
        Assert.Equal("Block", Application.loadedLevelName);
        Assert.False(TargetPosition.isFinding);
    }

    [Fact]
    public void TheStreetsSmallButtons()
    {
        Run("scene Block", "wait 0.1");
        int gender = BrockInfo.gender;
        Run("send Gender GetGender", "wait 0.1");
        // GetGender flips gender between 0 and 1 and shows a prompt whose text depends on the old
        // value.
        Assert.Equal(1 - gender, BrockInfo.gender);
        Assert.Equal(gender == 0 ? "更换性别成功，下次切换为男性" : "更换性别成功，下次切换为女性", Component<UnityEngine.UI.Text>("PromptText").text);
        Run("wait 1.5", "send Gender GetGender", "wait 1.5");
        Assert.Equal(gender, BrockInfo.gender);
        Assert.NotNull(GameObject.Find("Prompt"));
        Run("wait 0.6");
        // The prompt is still shown 1.5 seconds after the second flip and is gone 0.6 seconds
        // later.
        Assert.Null(GameObject.Find("Prompt"));

        Run("send TTest gg", "wait 0.1");
        Assert.Equal("Block", Application.loadedLevelName);
        // TTest gg asks for a scene named ha, which cannot be loaded, so Block stays. TTest aa and
        // BlockGo's GoToOther both load Block_798.
        Assert.Contains("Scene 'ha' couldn't be loaded", Printed);
        Run("send TTest aa", "wait 0.1");
        Assert.Equal("Block_798", Application.loadedLevelName);
        Run("scene Block", "send BlockGo GoToOther", "wait 0.1");
        Assert.Equal("Block_798", Application.loadedLevelName);
    }
}
