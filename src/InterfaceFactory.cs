using UnityEngine;

public class InterfaceFactory : MonoBehaviour
{
    private static AbstractClass abstraceClass = null;

    /// <summary>
    /// Exact, case-sensitive match. An unknown name returns the previous bridge, or null if none
    /// exists.
    /// </summary>
    public static AbstractClass InterfaceInstance(string factory)
    {
        if (factory.Equals("Android"))
        {
            abstraceClass = new AndroidInterface();
        }

        if (factory.Equals("IOS"))
        {
            abstraceClass = new IOSInterface();
        }

        if (factory.Equals("Web"))
        {
            Debug.Log(factory);
            abstraceClass = new WebInterface();
        }
        return abstraceClass;
    }
}
