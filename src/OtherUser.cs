using UnityEngine;

/// <summary>
/// Who another visitor's avatar belongs to, filled by POtherMove.
/// </summary>
public class OtherUser : MonoBehaviour
{
    public long userID;

    /// <summary>
    /// The visitor's name; this hides the inherited Object.name.
    /// </summary>
    public string name;
}
