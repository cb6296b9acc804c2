/*
 * Routes the scene's UI button presses to camera tweens, joystick visibility and named handlers in
 * the InitInterface event table. Most handlers fetch the shared DataClass singleton, read or flip
 * its flags, then find the object named Initialize and call a handler by key with a string
 * argument. Furniture editing works as a pair: OnFurniture tweens the camera above FigurePos and
 * hides the joysticks, and NoFurniture tweens it back to oldCameraPos and shows them again.
 * PicMenuOpen and PicMenuClose likewise raise and lower one of two picture menus by a twelfth of
 * the screen height.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ButtonEvent : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject LeftJoystick;
    public GameObject RightJoystick;
    /// <summary>
    /// Menu and Menu1 are alternatives: IsMy(string) deactivates Menu1 when passed "true" and Menu
    /// for any other value.
    /// </summary>
    public GameObject Menu;
    public GameObject Menu1;
    /// <summary>
    /// The unsuffixed Derivatives and PicMenu are used when DataClass.IsMy is true, and the ones
    /// ending in 1 otherwise.
    /// </summary>
    public Button Derivatives;
    public Button Derivatives1;
    public GameObject PicMenu;
    public GameObject PicMenu1;
    /// <summary>
    /// Enabled or disabled in PicMenuOpen from the size of TemporaryPhotoFrameData.
    /// </summary>
    public Button DelPic;

    /// <summary>
    /// ToWatch tweens this object to the current picture board, then turns its first child to
    /// match.
    /// </summary>
    public GameObject Capsule;
    /// <summary>
    /// The pose NoFurniture returns the camera to after a furniture edit.
    /// </summary>
    public Transform oldCameraPos;
    public Slider slider;

    /// <summary>
    /// The object tweened by OnFurniture and NoFurniture.
    /// </summary>
    public GameObject camera;
    public GameObject go;
    /// <summary>
    /// Shown while a furniture edit is open and hidden again by NoFurniture.
    /// </summary>
    public GameObject delete;

    private Vector3 rot;
    private DataClass _dataClass;
    private InitInterface initInterface;

    // 移动家具菜单打开
    public void OnFurniture(string name)
    {
        //若是不是第一人称视角，则转换第一人称视角
        if (!GameObject.Find("FirstPlayer"))
        {
            // GameObject.Find only sees active objects, so an inactive FirstPlayer also triggers
            // the switch.
            GameObject.Find("Perspective").GetComponent<PFTChange>().ChangePlayer();
        }
        //如果点击确认按钮，则让家具产生
        _dataClass = DataClass.Initialize();
        // isFurniture starts true and is cleared below, so a second call does nothing until
        // NoFurniture sets it back.
        if (_dataClass.isFurniture)
        {
            _dataClass.isEditorFurniture = true;
            initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
            // The furniture name goes to the furnitureLoad handler before the camera moves.
            initInterface.eventHandler.EventTable["furnitureLoad"](name);
            _dataClass.isFurniture = false;
            go = GameObject.Find("FigurePos");
            // The target is 8 units above FigurePos and pitched 90 degrees further, so FigurePos
            // at (2,0,5) with rotation (0,30,0) puts the camera at (2,8,5) facing (90,30,0),
            // straight down.
            Vector3 cameraPos = new Vector3(go.transform.position.x, go.transform.position.y + 8, go.transform.position.z);
            Vector3 cameraRot = new Vector3(go.transform.eulerAngles.x + 90, go.transform.eulerAngles.y, go.transform.eulerAngles.z);
            // Both tweens take half a second and run together.
            iTween.MoveTo(camera, cameraPos, 0.5f);
            iTween.RotateTo(camera, cameraRot, 0.5f);
            ActiveFalse();
            delete.SetActive(true);
        }
    }

    //删除家具
    public void OnDeleteFurniture(string name)
    {
        _dataClass = DataClass.Initialize();
        // Destroy takes effect at the end of the frame; the reference is cleared at once so
        // NoFurniture skips the outline reset for this piece.
        Destroy(_dataClass.PresentObject);
        _dataClass.PresentObject = null;
    }

    //确定挪动家具
    public void NoFurniture(string name)
    {
        //如果按了确定按钮（名叫NoFurniture）
        if (!_dataClass.isFurniture)
        {
            ActiveTrue();
            iTween.MoveTo(camera, oldCameraPos.position, 0.5f);
            iTween.RotateTo(camera, oldCameraPos.eulerAngles, 0.5f);
            _dataClass = DataClass.Initialize();
            _dataClass.isEditorFurniture = true;
            // Only a piece that is still selected gets its outline colour reset and its
            // FurnitureControl removed through DestroyScript, and it is then deselected.
            if (_dataClass.PresentObject != null)
            {
                _dataClass.PresentObject.GetComponent<Renderer>().material.SetColor("_OutlineColor",new Color(241,255,0,0));
                _dataClass.PresentObject.GetComponent<FurnitureControl>().DestroyScript();
                _dataClass.PresentObject = null;
            }
            // isFurniture is false inside this branch, so this sets it back to true and re-arms
            // OnFurniture.
            _dataClass.isFurniture = !_dataClass.isFurniture;
            delete.SetActive(false);
        }
    }

    // <功能菜单>按钮，弹出开关菜单栏
    public void ShowMenu(string str)
    {
        // Shows the Canvas together with both joysticks.
        Canvas.SetActive(true);
        ActiveTrue();
    }

    //编辑
    public void Editor()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // showNullPicture fires first, then OpenButton.
        initInterface.eventHandler.EventTable["showNullPicture"](string.Empty);
        initInterface.eventHandler.EventTable["OpenButton"]("测试！");
    }
    //退出
    public void Finish()
    {
        UserData userData = UserData.Initialize();
        // The query appends user id, expo id, a fixed type of 2 and PPlayerInfo.Info to
        // UrlPath.ExitBrock; for user 7 and expo 3 it continues with
        // 7&expoId=3&type=2&position=....
        StartCoroutine(ExitBrock(UrlPath.ExitBrock + userData.UserId + "&expoId=" + userData.ExpoId+"&type="+2+"&position="+PPlayerInfo.Info));
        
    }

    /// <summary>
    /// Waits for the request whatever its result and then calls Exit on the Mobile object's
    /// ExitGame, so the game quits even when the request fails.
    /// </summary>
    IEnumerator ExitBrock(string url)
    {
        WWW www=new WWW(url);
        yield return www;
        ExitGame exitGame = GameObject.Find("Mobile").GetComponent<ExitGame>();
        exitGame.Exit();
    }

    //在线名单
    public void OpenUserList()
    {
        // The Canvas and joysticks are hidden only when no active Message object exists; the user
        // list opens either way.
        if (!GameObject.Find("Message"))
        {
            Canvas.SetActive(false);
            ActiveFalse();
        }
       
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["OpenUserList"]("测试");

    }

    //画框列表
    public void OpenPhotoFrameList()
    {
        // Joysticks are hidden before the frame list opens.
        ActiveFalse();
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["OpenPhotoFrameList"]("测试");
    }

    //图片列表
    public void OpenPictureList()
    {
        ActiveFalse();
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["OpenPictureList"]("测试");
    }
    //看一看
    public void ToWatch()
    {
        //若是不是第一人称视角，则转换第一人称视角
        if (!GameObject.Find("FirstPlayer"))
        {
            GameObject.Find("Perspective").GetComponent<PFTChange>().ChangePlayer();
        }
        _dataClass = DataClass.Initialize();
        // Capsule moves to the position and rotation of child index 1 of PresentHuaBan, so the
        // board needs at least two children.
        iTween.MoveTo(Capsule, _dataClass.PresentHuaBan.transform.GetChild(1).transform.position, 0.5f);
        iTween.RotateTo(Capsule, _dataClass.PresentHuaBan.transform.GetChild(1).transform.eulerAngles, 0.5f);
        // MyMoveTo waits for the same 0.5 s the tweens take before aligning Capsule's first child.
        StartCoroutine(MyMoveTo());
    }

    IEnumerator MyMoveTo()
    {
        yield return new WaitForSeconds(0.5f);
        // Turns Capsule's first child to Capsule's own rotation over 0.1 s once the move is done.
        iTween.RotateTo(Capsule.transform.GetChild(0).gameObject, Capsule.transform.eulerAngles, 0.1f);
    }

    //修改画框<功能菜单>
    public void PicMenuOpen()
    {
        _dataClass = DataClass.Initialize();
        // Nothing happens unless IsEditor is true; it starts true in DataClass.
        if (_dataClass.IsEditor)
        {
            ActiveFalse();
            if (_dataClass.IsMy)
            {
                Debug.Log("123");
                _dataClass.IsMenuOpen = false;
                // Screen.height / 12 is integer division, so a 1080-pixel screen raises the menu
                // by 90 units; PicMenuClose lowers it by the same amount.
                iTween.MoveTo(PicMenu, new Vector3(PicMenu.transform.position.x, PicMenu.transform.position.y + Screen.height / 12, PicMenu.transform.position.z), 0.5f);
                Debug.Log("123");
                _dataClass.IsChangeAPhotoFrame = true;

                // Derivatives is enabled only when PicAuthorization holds "1" for the board's
                // name; a name with no entry throws KeyNotFoundException.
                if (_dataClass.PicAuthorization[_dataClass.PresentHuaBan.name].Equals("1"))
                {
                    Derivatives.interactable = true;
                }
                else
                {
                    Derivatives.interactable = false;
                }
                // Integer division, so 7 entries give 3 and disable delete, while 8 give 4 and
                // enable it.
                if (_dataClass.TemporaryPhotoFrameData.Count / 2 <= 3)
                {
                    DelPic.interactable = false;
                }
                else
                {
                    DelPic.interactable = true;
                }
            }
            else
            {
                // This branch mirrors the owner branch with PicMenu1 and Derivatives1 and leaves
                // IsChangeAPhotoFrame and DelPic unchanged.
                _dataClass.IsMenuOpen = false;
                iTween.MoveTo(PicMenu1, new Vector3(PicMenu1.transform.position.x, PicMenu1.transform.position.y + Screen.height / 12, PicMenu1.transform.position.z), 0.5f);
                if (_dataClass.PicAuthorization[_dataClass.PresentHuaBan.name].Equals("1"))
                {
                    Derivatives1.interactable = true;
                }
                else
                {
                    Derivatives1.interactable = false;
                }
            }
        }
    }
    //修改画框<功能菜单>
    public void PicMenuClose(string str)
    {
        _dataClass = DataClass.Initialize();
        ActiveTrue();
        // The menu chosen by IsMy is lowered, so IsMy must be the same as when PicMenuOpen raised
        // it, or the other menu moves.
        if (_dataClass.IsMy)
        {
            _dataClass.IsMenuOpen = true;
            iTween.MoveTo(PicMenu, new Vector3(PicMenu.transform.position.x, PicMenu.transform.position.y - Screen.height / 12, PicMenu.transform.position.z), 0.5f);
        }
        else
        {
            _dataClass.IsMenuOpen = true;
            iTween.MoveTo(PicMenu1, new Vector3(PicMenu1.transform.position.x, PicMenu1.transform.position.y - Screen.height / 12, PicMenu1.transform.position.z), 0.5f);
        }
        Debug.Log(_dataClass.IsChangeAPhotoFrame);
    }
    //保存数据
    public void Savedata(string str)
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // The argument is ignored; DataSave always gets "true".
        initInterface.eventHandler.EventTable["DataSave"]("true");
    }

    //留言
    public void OpenMessage()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["OpenMessage"]("测试");
    }
    //聊天室
    public void OpenChatRoom()
    {
        print("312424");
        UserData userData = UserData.Initialize();
        // The expo id is passed on, but getChatRoomId reads the shared UserData itself.
        StartCoroutine(getChatRoomId(userData.ExpoId));
    }


    IEnumerator getChatRoomId(string expoId)
    {
        UserData _userData = UserData.Initialize();
        Debug.Log(UrlPath.ChatRoomsUrl + _userData.ExpoId);
        // Type defaults to 2; outside the Pavilion scene the expo id becomes the Message object's
        // MineInfo.myExpoID and Type becomes 1, and both changes stay in the shared UserData.
        _userData.Type = "2";
        if (!Application.loadedLevelName.Equals("Pavilion"))
        { 
            _userData.ExpoId=GameObject.Find("Message").GetComponent<MineInfo>().myExpoID;
            _userData.Type = "1";
        }
             
        WWW www = new WWW(UrlPath.ChatRoomsUrl + _userData.ExpoId + "&type="+_userData.Type);
        yield return www; 
        // On a failed request the chat room simply does not open.
        if (www.error != null) yield break;
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // Only the reply's object field goes to the handler, serialized again as JSON.
        initInterface.eventHandler.EventTable["OpenChatRoom"](ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(www.text)["object"]));
    }

    /// <summary>
    /// Hides both on-screen joysticks; ActiveTrue shows them again.
    /// </summary>
    private void ActiveFalse()
    {
        LeftJoystick.SetActive(false);
        RightJoystick.SetActive(false);
    }

    private void ActiveTrue()
    {
        LeftJoystick.SetActive(true);
        RightJoystick.SetActive(true);
    }

    public void ThumbUp()
    {

        _dataClass = DataClass.Initialize();

        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["ThumbUp"]("1");
    }

    public void OpenArtInfo()
    {
        _dataClass = DataClass.Initialize();
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // OpenArtInfo and OpenMall both pass the current board's object name, so PresentHuaBan
        // must be set.
        initInterface.eventHandler.EventTable["OpenArtInfo"](_dataClass.PresentHuaBan.name);
    }

    public void OpenMall()
    {
        _dataClass = DataClass.Initialize();
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["OpenMall"](_dataClass.PresentHuaBan.name);
    }

    public void IsMy(string IsMy)
    {
        _dataClass = DataClass.Initialize();
        // Only the exact string "true" counts; "True" or "1" makes IsMy false. The other mode's
        // menu is deactivated and nothing here reactivates it.
        _dataClass.IsMy = IsMy.Equals("true");
        if (_dataClass.IsMy)
        {
            Menu1.SetActive(false);
        }
        else
        {
            Menu.SetActive(false);
        }
    }

    public void FinishExit()
    {
        // Exits at once, without the request Finish sends first.
        ExitGame exitGame = GameObject.Find("Mobile").GetComponent<ExitGame>();
        exitGame.Exit();
    }

    public void PictureTest1()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // OnChangePicture gets three fields joined by pipes.
        initInterface.eventHandler.EventTable["OnChangePicture"]("841b2622-66cd-47b2-86c5-1e730265fec1" + "|" + "0" + "|" + "img");
    }
    public void PictureTest3()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // The integer overload of Random.Range excludes the upper bound, so the name ends in 01,
        // 02 or 03.
        initInterface.eventHandler.EventTable["loadFloor"]("OS_01_floor0"+UnityEngine.Random.Range(1,4));

    }
    public void PhotoFreameTest1()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        // Calls the Savedata handler, not DataSave, with two pipe-joined fields.
        initInterface.eventHandler.EventTable["Savedata"]("F_zs_01|95");
    }
    public void PhotoFreameTest()
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["ChangePhotoFrame"]("F_os_02|95|img");
    }
    public void ReturnJiejing()
    {
        // Application.LoadLevel replaces the current scene with Block_798.
        Application.LoadLevel("Block_798");
    }
}
