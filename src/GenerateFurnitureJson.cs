using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Writes DataClass.FurnitureJson in the shape LoadExistingFurniture reads: every piece under
/// Furniture and TemporaryFurniture as its bundle name with "x,y,z" position and rotation, with a dot
/// for the decimal point whatever the device's locale.
/// </summary>
public class GenerateFurnitureJson : MonoBehaviour
{
    private DataClass _dataClass;

    public void CreateJson(string str)
    {
        _dataClass = DataClass.Initialize();
        List<object> furniture = new List<object>();
        foreach (string parent in new string[] { "Furniture", "TemporaryFurniture" })
        {
            foreach (Transform piece in GameObject.Find(parent).transform)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                // Placed copies are named "<bundle>(Clone)"; the bundle name is what loads them.
                data.Add("name", piece.name.Replace("(Clone)", ""));
                data.Add("position", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", piece.position.x, piece.position.y, piece.position.z));
                data.Add("rotation", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", piece.eulerAngles.x, piece.eulerAngles.y, piece.eulerAngles.z));
                furniture.Add(data);
            }
        }
        _dataClass.FurnitureJson = ToolFile.JsonSerialize(furniture);
    }
}
