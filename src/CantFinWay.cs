using UnityEngine;

/// <summary>
/// While cantFindWay is set, a tap on the street map's Ground sets no walk target (MapMove).
/// </summary>
public class CantFinWay : MonoBehaviour
{
    public static bool cantFindWay;
}
