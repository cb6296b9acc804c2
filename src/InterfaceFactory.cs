/*
 * Maps a platform name to a new interface object and keeps the most recent one in a static field.
 */
using UnityEngine;

public class InterfaceFactory : MonoBehaviour
{
    private static AbstractClass abstractClass = null;

    /// <summary>
    /// Matching is exact and case-sensitive on "Android", "IOS" and "Web". Any other name returns
    /// the previous instance, or null before the first match, and a null name throws.
    /// </summary>
    public static AbstractClass InterfaceInstance(string factory)
    {
        if (factory.Equals("Android"))
        {
            abstractClass = new AndroidInterface();
        }

        if (factory.Equals("IOS"))
        {
            abstractClass = new IOSInterface();
        }

        if (factory.Equals("Web"))
        {
            Debug.Log(factory);
            abstractClass = new WebInterface();
        }
        return abstractClass;
    }
}
