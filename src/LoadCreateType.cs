/*
 * Loads the Pavilion scene for the id "2" and the Block scene for any other value; a null id
 * throws on Equals.
 */
using UnityEngine;

/// <summary>
/// 负责判断展馆是网络展馆还是第三方展馆创见，并载入不同的场景
/// </summary>
public class LoadCreateType : MonoBehaviour {
    public void LoadCreate(string CreateId)
    {
        Debug.Log("得到参数为：" + CreateId);
        if (CreateId.Equals("2"))
        {
            Application.LoadLevel("Pavilion");
        }
        else
        {
            Application.LoadLevel("Block");
        }
    }
}
