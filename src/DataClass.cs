/*
 * Holds state shared by the scene scripts in one lazily created instance returned by Initialize.
 * This includes loaded JSON text, cached textures, audio and asset-bundle assets keyed by name or
 * URL, the objects currently selected, and flags that gate the furniture and picture-frame menus.
 * It is a plain class held in a static field, so it survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataClass
{
    private static DataClass _dataClass;
    /// <summary>
    /// Both start empty rather than null.
    /// </summary>
    public string FurnitureJson=string.Empty;
    public string ModelJson=string.Empty;
  
    /// <summary>
    /// LoadJsonData stores the raw JSON reply here, and LoadExistingFurniture reads its
    /// furniturePosition field.
    /// </summary>
    public string TextureBateData;//贴图bate数据
    /// <summary>
    /// Used as a key prefix in LoadBasisData; with Terrace "A" it reads Aurl, APhotoFrameUrl and
    /// AFurnitureUrl.
    /// </summary>
    public string Terrace;//园区
    public GameObject Model;//模型
    /// <summary>
    /// The furniture piece being edited; OnDeleteFurniture and NoFurniture clear it.
    /// </summary>
    public GameObject PresentObject;
    /// <summary>
    /// Its name keys PicAuthorization, and its child 1 is the spot ToWatch moves to.
    /// </summary>
    public GameObject PresentHuaBan;
    public GameObject PresentVideoHuaBan;
    /// <summary>
    /// Caches clips by URL so LoadMusic downloads each URL once.
    /// </summary>
    public Dictionary<string, AudioClip> AudioData = new Dictionary<string, AudioClip>();
    public Dictionary<string, object> PhotoFrame = new Dictionary<string, object>();
    /// <summary>
    /// Maps a piece's name to its asset-bundle main asset, which is cloned for repeat pieces.
    /// </summary>
    public Dictionary<string, object> Furniture = new Dictionary<string, object>();
    public Dictionary<string,object> BasisData=new Dictionary<string, object>();
    public Dictionary<string,object> BuildData=new Dictionary<string, object>();   
    public Dictionary<string, Texture> PictureData = new Dictionary<string, Texture>();//大厅相框的图片数据
    public Dictionary<string, object> TemporaryPhotoFrameData = new Dictionary<string, object>();//暂存数据的图片的数据
    public Dictionary<string, Texture> TextureDic=new Dictionary<string, Texture>();//贴图列表
    public Dictionary<string, Texture> WallDic = new Dictionary<string, Texture>();//壁纸列表
    public Dictionary<string, Texture> FloorDic = new Dictionary<string, Texture>();//地板列表
    /// <summary>
    /// OnFurniture clears it and NoFurniture sets it back.
    /// </summary>
    public bool isFurniture = true;//确定家具是不是刚创立的
    public bool isEditorFurniture;//确定家具是不是在编辑
    public bool IsChangeTexture;//确定家具编辑是否已经保存
    public bool IsChangeFW;//确定家具编辑是否已经保存
    public bool IsChangeFurn;//确定家具编辑是否已经保存
    public bool IsChangePhoto;
    public bool IsChangePicture;
    public bool IsChangeAPhotoFrame;
    public string PavilionID;
 
    public Transform TextureObj;

   
    public List<string> PicList = new List<string>();
    public List<string> PhotoList = new List<string>();
    public List<string> PicStateList = new List<string>();
    /// <summary>
    /// A value of "1" enables the Derivatives buttons in PicMenuOpen.
    /// </summary>
    public Dictionary<string,string> PicAuthorization= new Dictionary<string, string>();
    public bool IsEditor = true;
    public bool IsMy = true;
    public bool IsMenuOpen = true;
    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static DataClass Initialize()
    {
        if (_dataClass == null)
            _dataClass = new DataClass();

        return _dataClass;
    }

    public void AddFurniture(string key, object value)
    {
        // Dictionary.Add throws on an existing key, so loadFurniture checks ContainsKey before
        // calling this.
        Furniture.Add(key, value);
    }
   
    public void AddPhotoFrame(string key, object value)
    {
        PhotoFrame.Add(key, value);
    }

    //至右下角矩形框的信息
    public List<Rect> rects=new List<Rect>();
}
