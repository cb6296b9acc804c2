/*
 * On start calls ReturnEvent.ExitClick; LoadScenes then switches to Pavilion when given "2" and to
 * Block for any other string, the same rule LoadCreateType uses.
 */
using UnityEngine;



/// <summary>
/// 负责APP进入空白场景时，载入老版本展馆，并退出创建模式
/// </summary>
public class NullInterface : MonoBehaviour
{
    private DataClass _dataClass;
	void Start () {
        _dataClass = DataClass.Initialize();
        Debug.Log("空场景");
        ReturnEvent.ExitClick();
	}

    public void LoadScenes(string type)
    {
        if (type.Equals("2"))
        {
            Application.LoadLevel("Pavilion");
        }
        else
        {
            Application.LoadLevel("Block");
        }
    }
}
