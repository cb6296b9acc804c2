using UnityEngine;

/// <summary>
/// 记录街区中展馆的信息
/// </summary>
public class PavInfo : MonoBehaviour
{
    /// <summary>
    /// The hall's name for GoToExpo; this hides the inherited Object.name.
    /// </summary>
    public string name;
}
