/*
 * Covers the picture boards of hall 1001: clicking a board, the owner's and visitor's menus,
 * swapping, adding, deleting and re-adding pictures, frames, board sizes and saving the layout.
 * Click taps a board's screen point, then runs 1.1 s of frames so the menu has moved before the
 * asserts. Board takes a direct child of a named parent, which tells a copy under TemporaryPicture
 * apart from a same-named board elsewhere. Corners lists the corner piece on each edge of a
 * board's frame. Canvas commands carry their arguments separated by "|", for example artwork|frame
 * data|image.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PictureTests : Play
{
    /// <summary>
    /// Tap's default leaves only 0.1 s of frames after the release.
    /// </summary>
    static void Click(GameObject board) => Tap(Camera.main.WorldToScreenPoint(board.transform.position), 1.1f);

    static GameObject Board(string parent, string name) =>
        GameObject.Find(parent).transform.Cast<Transform>().First(t => t.name == name).gameObject;

    /// <summary>
    /// Corners keeps only the edges of the board's first child that hold a piece, and names the
    /// first child of each.
    /// </summary>
    static string[] Corners(GameObject board) =>
        board.transform.GetChild(0).Cast<Transform>().Where(t => t.childCount > 0).Select(t => t.GetChild(0).name).ToArray();

    [Fact]
    public void AClickOnABoardMakesItCurrentAndOpensTheOwnersOrVisitorsMenu()
    {
        LoadHall();
        DataClass data = DataClass.Initialize();
        Transform picMenu = GameObject.Find("PicMenu").transform, picMenu1 = GameObject.Find("PicMenu1").transform;
        float down = picMenu.position.y;
        GameObject a1 = GameObject.Find("a1");
        Click(a1);
        Assert.Same(a1, data.PresentHuaBan);
        // The board's second child and Capsule end up at the same point.
        Assert.True(a1.transform.GetChild(1).position == GameObject.Find("Capsule").transform.position);
        // The menu rises by Screen.height / 12, an integer division. With a height of 1080, that
        // is 90.
        Assert.Equal(down + Screen.height / 12, picMenu.position.y);
        Assert.True(Component<Button>("Derivatives").interactable);
        // Delete stays off until enough frame entries exist. The last loop test shows where it
        // turns on.
        Assert.False(Component<Button>("DelPic").interactable);
        Run("send Canvas PicMenuClose x", "wait 0.6");
        Assert.Equal(down, picMenu.position.y);

        // As a visitor, the second menu (PicMenu1) rises while the owner's stays down.
        Run("send Canvas IsMy false");
        Click(GameObject.Find("a2"));
        Assert.Equal(down, picMenu.position.y);
        Assert.Equal(down + Screen.height / 12, picMenu1.position.y);
        Assert.False(Component<Button>("Derivatives1").interactable);
        Run("send Canvas PicMenuClose x", "wait 0.6");
        Assert.Equal(down, picMenu1.position.y);

        // A click that lands in one of the four menu areas (here the left one) does not choose the board.
        Camera.main.transform.position = new Vector3(-1.5f, 3.26f, 1.5f);
        Vector3 at = Camera.main.WorldToScreenPoint(a1.transform.position);
        // The rect is checked with y flipped, so 0 is the top of the screen.
        Assert.True(data.rects[1].Contains(new Vector2(at.x, Screen.height - at.y)));
        Click(a1);
        // The board chosen stays a2 from the earlier click.
        Assert.Equal("a2", data.PresentHuaBan.name);
    }

    [Fact]
    public void PicturesAreSwappedDownloadedAddedAndRemoved()
    {
        LoadHall();
        DataClass data = DataClass.Initialize();
        Click(GameObject.Find("a1"));
        Run("send Canvas OnChangePicture a3|95|img", "wait 0.6");
        // Already on the wall: the two boards swap, each slot keeping the frame data the swap gives it.
        Assert.Equal(new[] { "a3", "a2", "a1", "v1", "null4" }, data.PicList);
        // After the swap, a3 has frame data 94 and a1 has 95.
        Assert.Equal(("94", "95"), ((string)data.TemporaryPhotoFrameData["a3"], (string)data.TemporaryPhotoFrameData["a1"]));
        Assert.True(Board("TemporaryPicture", "a3").transform.position == GameObject.Find("Slot0").transform.position);
        Assert.All(Corners(Board("TemporaryPicture", "a3")), c => Assert.Equal("F_os_01_Angle(Clone)", c));
        Assert.All(Corners(Board("TemporaryPicture", "a1")), c => Assert.Equal("F_os_02_Angle(Clone)", c));

        // Not on the wall: looked up on the server, then its image.
        Click(GameObject.Find("a3"));
        Run("send Canvas OnChangePicture a4|94|img", "wait 0.6");
        // An artwork that is not on the wall is first looked up with an artwork request. Its image
        // then sets the board's texture, 90 wide.
        Assert.Contains("artwork?artworkid=a4", ServerLog.ToString());
        Assert.Equal("a4", data.PicList[0]);
        Assert.Equal(90, Board("TemporaryPicture", "a4").transform.GetChild(0).GetComponent<Renderer>().material.mainTexture.width);
        Assert.True(Board("TemporaryPicture", "a4").transform.position == GameObject.Find("Slot0").transform.position);

        // Editing shows the empty slot's board under NullHuaBan, with its four frame edges.
        Run("send Canvas Editor", "wait 0.1");
        Assert.Contains("[android] OpenButton(\"测试！\")", Printed);
        GameObject empty = GameObject.Find("null4");
        Assert.Equal("NullHuaBan", empty.transform.parent.name);
        Assert.Equal(4, empty.transform.GetChild(0).childCount);
        Click(empty);
        Run("send Canvas AddPicture a5|img", "wait 0.6");
        Assert.Equal("a5", data.PicList[4]);
        // The new picture takes the empty board's slot, 4.
        Assert.True(Board("TemporaryPicture", "a5").transform.position == GameObject.Find("Slot4").transform.position);
        // Framed as the empty board was, in the first frame the hall loaded.
        Assert.Equal(Enumerable.Repeat("F_os_01_Angle(Clone)", 4), Corners(Board("TemporaryPicture", "a5")));

        Click(GameObject.Find("v1"));
        // For the video board v1, ToWatch moves Capsule to the board's second child.
        Run("send Canvas ToWatch", "wait 0.7");
        Assert.True(GameObject.Find("v1").transform.GetChild(1).position == GameObject.Find("Capsule").transform.position);
    }

    [Fact]
    public void ADeletedPictureLeavesAnEmptySlotThatAPictureCanFillOrEditingShows()
    {
        LoadHall();
        DataClass data = DataClass.Initialize();
        Transform picMenu = GameObject.Find("PicMenu").transform;
        float down = picMenu.position.y;
        GameObject a2 = GameObject.Find("a2");
        Click(a2);
        Run("send Canvas OnDelPicture", "send Canvas PicMenuClose x", "wait 0.6");
        // Deleting clears the texture and moves the board under NullHuaBan, in the same slot.
        Assert.Null(a2.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture);
        Assert.Equal("NullHuaBan", a2.transform.parent.name);

        // The emptied board takes the picture back into its slot, and the new board opens the menu.
        Click(a2);
        Run("send Canvas AddPicture a2|img", "send Canvas PicMenuClose x", "wait 0.6");
        // The list is back to its state at load.
        Assert.Equal(new[] { "a1", "a2", "a3", "v1", "null4" }, data.PicList);
        Click(Board("TemporaryPicture", "a2"));
        Assert.Equal(down + Screen.height / 12, picMenu.position.y);
        Run("send Canvas PicMenuClose x", "wait 0.6");

        // Deleted, cleared away, then editing again: the slot shows an empty board like one empty at load.
        Click(GameObject.Find("a1"));
        // DelNullHuaban removes the empty board. Editor then shows null0 at slot 0, next to the
        // null4 that was empty at load.
        Run("send Canvas OnDelPicture", "send Canvas DelNullHuaban x", "wait 0.1", "send Canvas Editor", "wait 0.1");
        Assert.Equal(new[] { "null0", "null4" }, GameObject.Find("NullHuaBan").transform.Cast<Transform>().Select(t => t.name));
        Assert.True(GameObject.Find("null0").transform.position == GameObject.Find("Slot0").transform.position);

        // Empty boards take a new picture, or one from the wall whose old place goes empty.
        GameObject a3 = GameObject.Find("a3");
        Click(GameObject.Find("null4"));
        Run("send Canvas AddPicture a4|img", "send Canvas PicMenuClose x", "wait 0.6");
        Click(GameObject.Find("null0"));
        Run("send Canvas OnChangePicture a3|94|img", "wait 0.6");
        // a4 fills slot 4. a3 moves from slot 2 into slot 0, and its old slot becomes null0.
        Assert.Equal(new[] { "a3", "a2", "null0", "v1", "a4" }, data.PicList);
        // The board under Picture is hidden, and its copy under TemporaryPicture carries the
        // frame.
        Assert.False(a3.activeSelf);
        Assert.Equal(Enumerable.Repeat("F_os_01_Angle(Clone)", 4), Corners(Board("TemporaryPicture", "a3")));
        // a3 moved from the wall keeps a frame name with its data, while a4 holds only "94".
        Assert.Equal(("F_os_01|94", "94"), ((string)data.TemporaryPhotoFrameData["a3"], (string)data.TemporaryPhotoFrameData["a4"]));
        // The added picture swaps like any other, and a save keeps every place.
        Click(Board("TemporaryPicture", "a4"));
        Run("send Canvas OnChangePicture a2|95|img", "wait 0.6");
        // a2 sat in slot 1, so a4 takes that slot.
        Assert.True(GameObject.Find("a4").transform.position == GameObject.Find("Slot1").transform.position);
        Run("send Canvas Savedata x", "wait 0.1");
        LoadHall();
        // At reload only real boards come back, in slot order with the empty slot left out. The
        // list a3, a4, null0, v1, a2 becomes a3, a4, v1, a2.
        Assert.Equal(new[] { "a3", "a4", "v1", "a2" }, GameObject.Find("Picture").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void ArtworksDownloadedInTurnMayComeBackAndEnoughOfThemOfferDelete()
    {
        LoadHall();
        DataClass data = DataClass.Initialize();
        string on = "a1";
        // Each turn puts a new artwork into slot 0. a1 comes back after having been swapped away,
        // and the last id is only looked up on the server.
        foreach (string artwork in new[] { "a4", "a5", "a1", "841b2622-66cd-47b2-86c5-1e730265fec1" })
        {
            Click(GameObject.Find(on));
            // Delete is still off before every change.
            Assert.False(Component<Button>("DelPic").interactable);
            Run($"send Canvas OnChangePicture {artwork}|94|img", "wait 0.6");
            Assert.Equal(artwork, data.PicList[0]);
            on = artwork;
        }
        // Eight pictures' frame entries (four boards' worth): delete is offered.
        Click(GameObject.Find(on));
        Assert.True(Component<Button>("DelPic").interactable);
    }

    [Fact]
    public void ABoardIsAsWideAndAsTallAsItsArtwork()
    {
        LoadHall();
        // a1 is 80x40, a2 40x80: the frame's top and bottom edges 0.65 apart and its sides 1.3 apart, and the other way round.
        foreach (var (name, wide, tall) in new[] { ("a1", 1.3f, 0.65f), ("a2", 0.65f, 1.3f) })
        {
            Transform plane = GameObject.Find(name).transform.GetChild(0);
            Vector3 Edge(string side) => plane.Cast<Transform>().First(t => t.name == side).position;
            // The edge names are matched in their own case: up, Down, Left, Right.
            Assert.Equal(tall, Edge("up").y - Edge("Down").y, 2);
            // The absolute value makes the sign of Left minus Right irrelevant.
            Assert.Equal(wide, System.Math.Abs(Edge("Left").x - Edge("Right").x), 2);
        }
    }

    [Fact]
    public void AFrameIsDownloadedOnceAndGoesOnTheChosenBoardOrOnEveryBoard()
    {
        LoadHall();
        // Asked for by its folder's name alone, a frame is downloaded and kept under that name.
        Run("event photoFrameData F_os_02", "wait 0.1");
        // The downloaded frame is stored under its name plus _Angle.
        Assert.True(DataClass.Initialize().PhotoFrame.ContainsKey("F_os_02_Angle"));
        Assert.DoesNotContain("Exception", Printed);
        Click(GameObject.Find("a1"));
        // With a board chosen, only that board is rebuilt into TemporaryPicture. The board chosen
        // is then cleared.
        Run("send Canvas PicMenuClose x", "send Canvas ChangePhotoFrame F_os_02|95|img", "wait 0.6");
        Transform rebuilt = GameObject.Find("TemporaryPicture").transform;
        Assert.Equal(new[] { "a1" }, rebuilt.Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { "up", "Down", "Left", "Right" }, rebuilt.GetChild(0).GetChild(0).Cast<Transform>().Select(t => t.name));
        Assert.All(Corners(rebuilt.GetChild(0).gameObject), c => Assert.Equal("F_os_02_Angle(Clone)", c));
        Assert.Null(DataClass.Initialize().PresentHuaBan);

        // Counts the frame's bundle downloads so far.
        int downloads = ServerLog.ToString().Split('\n').Count(l => l.Contains("F_os_02/F_os_02.assetbundle"));
        // With no board chosen, every board is reframed, the originals are hidden and each gets
        // data 95. The frame is not downloaded again.
        Run("send Canvas ChangePhotoFrame F_os_02|95|img", "wait 0.6");
        Assert.Equal(new[] { "a1", "a2", "a3", "v1" }, rebuilt.Cast<Transform>().Select(t => t.name));
        Assert.All(rebuilt.Cast<Transform>(), b => Assert.All(Corners(b.gameObject), c => Assert.Equal("F_os_02_Angle(Clone)", c)));
        Assert.All(GameObject.Find("Picture").transform.Cast<Transform>(), b => Assert.False(b.gameObject.activeSelf));
        Assert.Equal("95", DataClass.Initialize().TemporaryPhotoFrameData["v1"]);
        Assert.Equal(downloads, ServerLog.ToString().Split('\n').Count(l => l.Contains("F_os_02/F_os_02.assetbundle")));
    }

    [Fact]
    public void AHallWithAnArtworkOnTwoSlotsIsReframedAndEdited()
    {
        // Hall 1001 is served with a1 and a3 each on two slots.
        StartServer(("expo/1001.json", "{\"pictures\":[" + string.Join(",", new[] { "a1", "a1", "a2", "a3", "a3" }.Select(a => $"{{\"artworkid\":\"{a}\",\"frameid\":\"94\"}}")) + "]}"));
        LoadHall();
        Run("send Canvas ChangePhotoFrame F_os_02|95|img", "wait 0.6", "send Canvas Editor", "wait 0.1");
        // Reframing and then editing runs without an exception, and the host is told to open its
        // button.
        Assert.Contains("[android] OpenButton(\"Btn\")", Printed);
        Assert.DoesNotContain("Exception", Printed);
    }
}
