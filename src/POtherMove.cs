/*
 * Turns the server reply stored in PPlayerInfo.other into avatars for the other visitors. Ha reads
 * the "object" list, sets the online count, and parses each entry's comma-separated position
 * string. A visitor with no scene object named after its userId gets a man or woman prefab from
 * Resources, placed, turned and dressed from that string. A visitor that already has an object is
 * told to move toward the new position. PPlayerInfo calls Ha each time its upload returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class POtherMove : MonoBehaviour
{
    Vector3 tPosition;
    Vector3 tRotation;
    Dictionary<string, object> reply = new Dictionary<string, object>();
    string PersonPosition = string.Empty;
    /// <summary>
    /// This list is kept between calls, so a reply without an "object" key makes the previous list
    /// run again.
    /// </summary>
    List<object> visitors = new List<object>();
    void Update()
    {

    }

    public void Ha()
    {
        reply = ToolFile.JsonDeserializeDics(PPlayerInfo.other);
        if (reply.ContainsKey("object"))
            visitors = ToolFile.JsonDeserializeList(ToolFile.JsonSerialize(reply["object"]));
        // The visitors online: the others the server lists, and this one.
        PeopleOnLine.size = visitors.Count + 1;

        //接收
        for (int i = 0; i < visitors.Count; i++)
        {
            // Each entry is serialized and parsed again to get a dictionary. An entry without
            // "position" throws, and the remaining entries are not handled.
            Dictionary<string, object> visitor = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(visitors[i]));

            PersonPosition = visitor["position"].ToString();
            Debug.Log(PersonPosition);

            // Comma fields read here: 0–2 position, 4 yaw, 6 sex, 7 outfit, 9 name; numbers have a
            // dot for the decimal point whatever the device's locale. Entries without a comma are
            // skipped.
            if (PersonPosition.IndexOf(",") != -1)
            {         
                tPosition = new Vector3(float.Parse(PersonPosition.Split(',')[0], CultureInfo.InvariantCulture),
                            float.Parse(PersonPosition.Split(',')[1], CultureInfo.InvariantCulture), float.Parse(PersonPosition.Split(',')[2], CultureInfo.InvariantCulture));
                tRotation = new Vector3(0, float.Parse(PersonPosition.Split(',')[4], CultureInfo.InvariantCulture), 0);

                // The userId's JSON text is the avatar's object name, so this lookup decides
                // between creating an avatar and moving one.
                if (GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])) == null)
                {
                    GameObject avatar;
                    // Field 6 equal to "m" or empty gives the man prefab, and any other value
                    // gives the woman.
                    if (PersonPosition.Split(',')[6] == "m" || PersonPosition.Split(',')[6] == string.Empty)
                    {
                        Debug.Log(PersonPosition.Split(',')[7]);
                        avatar = Instantiate(Resources.Load("PMan"), tPosition, this.transform.rotation) as GameObject;
                        // Field 7 is left alone when it equals the quoted literal. Any other value
                        // must parse as an int, or int.Parse throws.
                        if (PersonPosition.Split(',')[7] != "ok\"")
                        {
                            avatar.transform.GetChild(1).GetComponent<OManClose>().ChangeClose(int.Parse(PersonPosition.Split(',')[7]));
                        }
                    }
                    else
                    {
                        avatar = Instantiate(Resources.Load("PWoman"), tPosition, this.transform.rotation) as GameObject;
                        if (PersonPosition.Split(',')[7] != "ok\"")
                        {
                            avatar.transform.GetChild(1).GetComponent<OWomanClose>().ChangeClose(int.Parse(PersonPosition.Split(',')[7]));
                        }
                    }
                    avatar.name = ToolFile.JsonSerialize(visitor["userId"]);
                    // Rotation and position are set again because Instantiate placed the avatar
                    // with this object's rotation.
                    avatar.transform.eulerAngles = tRotation;
                    avatar.transform.position = tPosition;
                    // long.Parse requires the userId text to be a whole number.
                    avatar.GetComponent<OtherUser>().userID = long.Parse(ToolFile.JsonSerialize(visitor["userId"]));
                    // Index 9 exists only when the string has at least ten fields.
                    if (PersonPosition.Split(',').Length > 9)
                    {

                        if (PersonPosition.Split(',')[9].Contains("\\u"))
                        {
                            avatar.GetComponent<OtherUser>().name = ToolFile.UniconToString(PersonPosition.Split(',')[9]);
                        }
                        else
                        {
                            avatar.GetComponent<OtherUser>().name = PersonPosition.Split(',')[9];
                        }
                    }
                }
                else
                {
                    //smooth makes the other character movement not jitter

                    GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).GetComponent<OPlayerMove>().des();

                    // The distance to the new position picks the update. Over 20 units calls
                    // Moving, over 0.5 calls PlayerMove, and 0.5 or less leaves only the des call.
                    // For example, 25 goes to Moving, 3 to PlayerMove and 0.3 to neither.
                    if (Vector3.Distance(GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).transform.position, tPosition) > 20)
                    {
                        GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).GetComponent<OPlayerMove>().target = tPosition;
                        GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).GetComponent<OPlayerMove>().Moving();
                    }
                    else if (Vector3.Distance(GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).transform.position, tPosition) > 0.5f)
                    {
                        GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).GetComponent<OPlayerMove>().target = tPosition;
                        GameObject.Find(ToolFile.JsonSerialize(visitor["userId"])).GetComponent<OPlayerMove>().PlayerMove();
                    }

                }
            }


        }
    }


}
