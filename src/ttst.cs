/*
 * Declares a string-argument delegate, a two-value enum, and a component whose ha method calls
 * SaveData.ReportMobile.
 */
using UnityEngine;

public delegate void DelegateHandler(string url);

public enum miniMapPosition
{
    右上角 = 0,
    左下角 = 1,
}

public class ttst : MonoBehaviour
{
    public void ha()
    {
        SaveData.ReportMobile();
    }
}
