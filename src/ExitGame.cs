using UnityEngine;

/// <summary>
/// Leaves the hall: the host app's Finish closes the exhibition.
/// </summary>
public class ExitGame : MonoBehaviour
{
    public void Exit()
    {
        InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["Finish"](string.Empty);
    }
}
