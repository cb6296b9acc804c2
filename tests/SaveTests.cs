/*
 * Checks saving the hall: a saved wall, floor, furniture and picture layout come back on reload;
 * under a comma locale, numbers are read and written with dots; a failed save keeps the change
 * flags and reports the failure to the host. Each test loads hall 1001, runs Canvas commands
 * through Run, then reads DataClass, the printed host calls and the reloaded scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ASavedHallLoadsAgainAsItWasSaved()
    {
        LoadHall();
        Run("send Canvas loadWall W_04", "send Canvas loadFloor OS_01_floor03", "send Canvas OnFurniture sofa", "wait 0.6",
            "send Canvas NoFurniture", "wait 0.6", "send Canvas Savedata x", "wait 0.1");
        DataClass data = DataClass.Initialize();
        Assert.Contains("[android] SaveOk(\"1001\")", Printed);
        // A successful save clears every change flag.
        Assert.False(data.IsChangeFW || data.IsChangeFurn || data.IsChangePhoto || data.IsChangePicture);
        // In the shapes TextureLoad and LoadExistingFurniture read.
        Assert.Contains("\"Wall_02\":{\"_MainTex\":\"W_04\"}", data.ModelJson);
        Assert.Contains("\"name\":\"sofa\"", data.FurnitureJson);
        // The furniture is stored by its plain name, so the reload finds sofa with no (Clone)
        // suffix.
        Assert.DoesNotContain("Clone", data.FurnitureJson);
        Vector3 sofa = GameObject.Find("sofa(Clone)").transform.position;

        LoadHall();
        Assert.All(GameObject.Find("Wall").transform.Cast<Transform>(), p => Assert.Equal("W_04.jpg", p.GetComponent<Renderer>().sharedMaterial.mainTexture.name));
        Assert.All(GameObject.Find("Floor").transform.Cast<Transform>(), p => Assert.Equal("OS_01_floor03.jpg", p.GetComponent<Renderer>().sharedMaterial.mainTexture.name));
        Assert.Equal("Furniture", GameObject.Find("sofa").transform.parent.name);
        // The reloaded sofa must sit within 1e-3 of where it was saved.
        Assert.True(Vector3.Distance(sofa, GameObject.Find("sofa").transform.position) < 1e-3f);
        Assert.Equal(new[] { "a1", "a2", "a3", "v1" }, GameObject.Find("Picture").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void UnderACommaLocaleFurnitureIsPlacedAndSavedWithADot()
    {
        // The stored chair uses dots, and the locale must not turn 1.5 into 15.
        StartServer(("hall/h1001.json", HallWith("[{\"name\":\"chair\",\"position\":\"1.5,0,2.5\",\"rotation\":\"0,45.5,0\"}]")));
        InCommaLocale(() =>
        {
            LoadHall();
            Transform chair = GameObject.Find("chair").transform;
            Assert.True(new Vector3(1.5f, 0, 2.5f) == chair.position);
            Assert.Equal(45.5f, chair.eulerAngles.y, 2);
            Run("send Canvas Savedata x", "wait 1");
            Assert.Contains("\"position\":\"1.5,0,2.5\"", DataClass.Initialize().FurnitureJson);
        });
    }

    [Fact]
    public void ASaveThatFailsKeepsTheChangesAndTellsTheHost()
    {
        LoadHall();
        Run("send Canvas loadWall W_03", "wait 0.1");
        // Stopping the server makes the save's connection fail.
        Server.Dispose();
        Run("send Canvas Savedata x", "wait 0.1");
        Assert.Contains("[android] SaveFailure(\"Connection refused", Printed);
        Run("event IsSaveData x");
        // After the failure, the host is told there is still unsaved data.
        Assert.Contains("[android] IsSaveData(\"true\")", Printed);
        int reports = Printed.Split("SaveFailure(").Length;
        Run("send Canvas ha");
        // ha reports the failure once more. Split counts one more piece.
        Assert.Equal(reports + 1, Printed.Split("SaveFailure(").Length);
    }
}
