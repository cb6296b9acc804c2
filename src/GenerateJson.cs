using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Writes DataClass.ModelJson in the shape TextureLoad reads: every child of the hall model but
/// FigurePos, each piece under it with {"_MainTex": the name in its testSaveName}, or {} when it has
/// none.
/// </summary>
public class GenerateJson : MonoBehaviour
{
    private DataClass _dataClass;

    public void CycleAllChild(string str)
    {
        _dataClass = DataClass.Initialize();
        Dictionary<string, object> expoPosition = new Dictionary<string, object>();
        foreach (Transform child in _dataClass.Model.transform)
        {
            if (child.name.Equals("FigurePos"))
            {
                continue;
            }
            Dictionary<string, object> pieces = new Dictionary<string, object>();
            foreach (Transform piece in child)
            {
                Dictionary<string, object> texture = new Dictionary<string, object>();
                testSaveName saveName = piece.GetComponent<testSaveName>();
                if (saveName != null && !string.IsNullOrEmpty(saveName.name))
                {
                    texture.Add("_MainTex", saveName.name);
                }
                pieces[piece.name] = texture;
            }
            expoPosition[child.name] = pieces;
        }
        _dataClass.ModelJson = ToolFile.JsonSerialize(expoPosition);
    }
}
