/// <summary>
/// Held by WebInterface for the page's side of the bridge. The page reaches the scene through
/// SendMessage to scene objects, so nothing of it is called.
/// </summary>
public class ReceiveMessage
{
}
