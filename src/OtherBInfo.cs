using UnityEngine;

/// <summary>
/// 记录其他街区的场景信息
/// </summary>
public class OtherBInfo : MonoBehaviour {

    /// <summary>
    /// This hides the inherited Object.name and is what BlockGo passes to LoadLevel.
    /// </summary>
    public string name;
}
