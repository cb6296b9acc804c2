/*
 * Covers furnishing a hall: wall and floor textures picked through Canvas messages, and furniture
 * that is placed, turned, dragged, selected, confirmed and deleted. The checks look at textures
 * and testSaveName names on every child of Wall or Floor, and at how often ServerLog shows a file
 * was fetched. They also read DataClass.Initialize().PresentObject, which holds the piece being
 * edited, or null when there is none. Pointer steps are screen points built from Camera.main, so
 * they depend on where the camera stands at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FurnishTests : Play
{
    /// <summary>
    /// Reads the name of the piece's main texture. The checks below expect the file name with .jpg
    /// here, while testSaveName keeps the name without it.
    /// </summary>
    static string TextureOf(Transform piece) => piece.GetComponent<Renderer>().material.mainTexture.name;

    [Fact]
    public void WallAndFloorTexturesGoOnEveryPieceAndAreDownloadedOnce()
    {
        LoadHall();
        Run("send Canvas loadWall W_04", "send Canvas loadFloor OS_01_floor03", "wait 0.1");
        Transform wall = GameObject.Find("Wall").transform, floor = GameObject.Find("Floor").transform;
        Assert.All(wall.Cast<Transform>(), p => Assert.Equal(("W_04.jpg", "W_04"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
        Assert.All(floor.Cast<Transform>(), p => Assert.Equal(("OS_01_floor03.jpg", "OS_01_floor03"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
        Assert.True(DataClass.Initialize().IsChangeFW);

        Run("send Canvas loadWall W_03", "wait 0.1", "send Canvas loadWall W_04", "wait 0.1");
        // W_04 was picked twice in this test but fetched only once, so the second pick reuses the
        // first download.
        Assert.Single(ServerLog.ToString().Split('\n'), l => l.Contains("W_04.jpg"));
        Assert.All(wall.Cast<Transform>(), p => Assert.Equal("W_04.jpg", TextureOf(p)));

        // A texture the server lacks changes nothing, and the next pick asks for it again.
        Run("send Canvas loadFloor OS_09", "send Canvas loadWall W_09", "wait 0.1", "send Canvas loadFloor OS_09", "wait 0.1");
        Assert.All(floor.Cast<Transform>(), p => Assert.Equal(("OS_01_floor03.jpg", "OS_01_floor03"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
        Assert.All(wall.Cast<Transform>(), p => Assert.Equal(("W_04.jpg", "W_04"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
        Assert.Equal(2, ServerLog.ToString().Split('\n').Count(l => l.Contains("OS_09.jpg")));

        // A pick made while an earlier one still downloads is the one shown and saved.
        Run("send Canvas loadFloor OS_01_floor01", "send Canvas loadFloor OS_01_floor03", "send Canvas loadWall W_02", "send Canvas loadWall W_04", "wait 0.1");
        Assert.All(floor.Cast<Transform>(), p => Assert.Equal(("OS_01_floor03.jpg", "OS_01_floor03"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
        Assert.All(wall.Cast<Transform>(), p => Assert.Equal(("W_04.jpg", "W_04"), (TextureOf(p), p.GetComponent<testSaveName>().name)));
    }

    /// <summary>
    /// Projects a point half a unit above the piece's pivot to the screen. The presses, drags and
    /// taps on pieces below are aimed at this point.
    /// </summary>
    static Vector3 ScreenOf(GameObject piece) => Camera.main.WorldToScreenPoint(piece.transform.position + Vector3.up * 0.5f);

    // A floor point away from FigurePos and the stored table.
    static Vector3 FloorAway => Camera.main.WorldToScreenPoint(GameObject.Find("FigurePos").transform.position + new Vector3(1.5f, 0, -1.5f));

    [Fact]
    public void APlacedPieceTurnsMovesAndIsConfirmed()
    {
        LoadHall();
        // The chair is placed after ChangePlayer, and the one-second wait lets its bundle arrive.
        Run("send LoadData showButton", "send Perspective ChangePlayer", "send Canvas OnFurniture chair", "wait 1");
        DataClass data = DataClass.Initialize();
        GameObject chair = data.PresentObject;
        Vector3 figure = GameObject.Find("FigurePos").transform.position;
        Assert.Equal("TemporaryFurniture", chair.transform.parent.name);
        Assert.NotNull(GameObject.Find("FirstPlayer"));
        Assert.InRange(Vector3.Distance(chair.transform.position, figure), 0, 1.5f);
        Assert.True(new Vector3(figure.x, figure.y + 8, figure.z) == Camera.main.transform.position);
        // The camera sits 8 units straight above FigurePos, looking down. The 2 here is the number
        // of decimal places for xUnit's rounding, not a tolerance in degrees.
        Assert.Equal(90, Camera.main.transform.eulerAngles.x, 2);
        // An outline alpha of 1 marks the selected piece; after deselection it drops to 0.
        Assert.Equal(1, chair.GetComponent<Renderer>().material.GetColor("_OutlineColor").a);
        Assert.Null(GameObject.Find("LeftJoystick"));
        Assert.NotNull(GameObject.Find("Delete"));

        // Held and moved 40 pixels left: 8 degrees; dragged over the floor: it follows.
        Vector3 at = ScreenOf(chair);
        Run($"mouse {at.x} {at.y}", "press", "wait 0.1", $"mouse {at.x - 40} {at.y}", "wait 0.1");
        // 40 pixels gave 8 degrees, which is 0.2 degree per pixel. The sofa test's 80 pixels give
        // 16 at the same rate.
        Assert.Equal(8, chair.transform.eulerAngles.y, 1);
        Run($"mouse {at.x - 100} {at.y - 40}", "wait 0.3", "release", "wait 0.1");
        // A ray through the release point now meets the chair itself, which shows it followed the
        // drag. It also stays selected.
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(at.x - 100, at.y - 40)), out RaycastHit hit));
        Assert.Equal(chair, hit.collider.gameObject);
        Assert.Same(chair, data.PresentObject);

        // A short tap elsewhere ends editing.
        Tap(FloorAway);
        Assert.Null(data.PresentObject);
        Assert.Null(chair.GetComponent<FurnitureControl>());
        Assert.Equal(0, chair.GetComponent<Renderer>().material.GetColor("_OutlineColor").a);

        // NoFurniture brings the camera back to CameraPos within 0.6 seconds and restores the
        // walking controls.
        Run("send Canvas NoFurniture", "wait 0.6");
        Assert.True(GameObject.Find("CameraPos").transform.position == Camera.main.transform.position);
        Assert.NotNull(GameObject.Find("LeftJoystick"));
        Assert.Null(GameObject.Find("Delete"));
        Assert.True(data.isFurniture);
        Assert.Null(data.PresentObject);
    }

    [Fact]
    public void APieceTappedAgainIsSelectedWithTheHeadingItWasGiven()
    {
        LoadHall();
        Run("send Canvas OnFurniture sofa", "wait 1");
        GameObject sofa = DataClass.Initialize().PresentObject;
        Vector3 at = ScreenOf(sofa);
        Run($"mouse {at.x} {at.y}", "press", "wait 0.1", $"mouse {at.x - 80} {at.y}", "wait 0.1", "release", "wait 0.1");
        Tap(FloorAway);
        // Tapping the sofa after deselecting it selects it again. Its heading is still the 16
        // degrees from the 80-pixel turn.
        Tap(ScreenOf(sofa));
        Assert.Same(sofa, DataClass.Initialize().PresentObject);
        Assert.NotNull(sofa.GetComponent<FurnitureControl>());
        Assert.Equal(16, sofa.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void PiecesLoadedAfterAnEditTurnOnlyTheSelectedOneAndATapOnItKeepsIt()
    {
        LoadHall();
        // A chair is placed and confirmed, then the hall is loaded again, so the chair comes back
        // as a stored piece.
        Run("send Canvas OnFurniture chair", "wait 0.6", "send Canvas NoFurniture", "wait 0.6");
        LoadHall();
        // The stored chair now carries the editing script; with nothing selected, a press and a tap do nothing.
        Assert.NotNull(GameObject.Find("chair").GetComponent<FurnitureControl>());
        Run("mouse 100 100", "press", "wait 0.1", "release", "wait 0.1");
        Tap(Camera.main.WorldToScreenPoint(GameObject.Find("Wall_01").transform.position));
        // Neither the stray press at (100, 100) nor the tap on Wall_01 may throw.
        Assert.DoesNotContain("Exception", Printed);

        Run("send Canvas OnFurniture chair", "wait 0.6");
        GameObject chair = DataClass.Initialize().PresentObject;
        Vector3 at = ScreenOf(chair);
        Run($"mouse {at.x} {at.y}", "press", "wait 0.1", $"mouse {at.x - 40} {at.y}", "wait 0.3", "release", "wait 0.1");
        Assert.Equal(8, chair.transform.eulerAngles.y, 1);
        // A tap on the piece that is already selected keeps it selected instead of releasing it.
        Tap(ScreenOf(chair));
        Assert.Same(chair, DataClass.Initialize().PresentObject);
    }

    [Fact]
    public void EveryPlacementFindsAFreeSpotNearFigurePosAndTheSelectedOneCanGo()
    {
        LoadHall();
        Vector3 figure = GameObject.Find("FigurePos").transform.position;
        DataClass data = DataClass.Initialize();
        GameObject chair = null;
        for (int i = 0; i < 3; i++)
        {
            // Every round after the first confirms the previous chair, so three separate chairs
            // are placed.
            if (i > 0) Run("send Canvas NoFurniture", "wait 0.1");
            Run("send Canvas OnFurniture chair", "wait 0.1");
            chair = data.PresentObject;
            Assert.InRange(Vector3.Distance(chair.transform.position, figure), 0, 1.5f);
            // Fewer than three colliders around it (the floor and the chairs before), not counting itself.
            Assert.InRange(Physics.OverlapSphere(chair.transform.position, chair.GetComponent<Renderer>().bounds.size.x).Count(c => c.gameObject != chair), 0, 2);
        }
        // The three placements fetch the chair bundle only once.
        Assert.Single(ServerLog.ToString().Split('\n'), l => l.Contains("chair.assetbundle"));

        Run("send Canvas OnDeleteFurniture x", "wait 0.1");
        // Unity's bool conversion of an object is false once the object has been destroyed, so
        // this checks that the deleted chair is gone. The two earlier chairs stay.
        Assert.False(chair);
        Assert.Null(data.PresentObject);
        Assert.Equal(2, GameObject.Find("TemporaryFurniture").transform.childCount);
    }

    [Fact]
    public void APieceIsPlacedEvenWhereStoredPiecesCrowdEverySpot()
    {
        // Enumerable.Range(-4, 4) yields -4 to -1, so 16 tables stand on a 4 by 4 grid, the first
        // at -4,0,-4. The doubled braces are literal braces in the interpolated string.
        string tables = string.Join(",", from x in Enumerable.Range(-4, 4) from z in Enumerable.Range(-4, 4)
            select $"{{\"name\":\"table\",\"position\":\"{x},0,{z}\",\"rotation\":\"0,0,0\"}}");
        // The hall file served is the one HallWith builds from these tables.
        StartServer(("hall/h1001.json", HallWith("[" + tables + "]")));
        LoadHall();
        Run("send Canvas OnFurniture chair", "wait 0.6");
        Assert.InRange(Vector3.Distance(DataClass.Initialize().PresentObject.transform.position, GameObject.Find("FigurePos").transform.position), 0, 1.5f);
    }

    [Fact]
    public void TappingAStoredPieceSelectsItForEditing()
    {
        LoadHall();
        // A chair is placed and deleted first, which leaves PresentObject null before the stored
        // table is tapped.
        Run("send Canvas OnFurniture chair", "wait 0.6", "send Canvas OnDeleteFurniture x", "wait 0.1");
        GameObject table = GameObject.Find("table");
        Tap(ScreenOf(table));
        Assert.Same(table, DataClass.Initialize().PresentObject);
        Assert.NotNull(table.GetComponent<FurnitureControl>());
    }
}
