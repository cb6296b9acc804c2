/*
 * Connects the scene's components to the shared EventHandler so that other code can call them by a
 * string key. Instance looks up three optional holder objects by name: LoadData for loaders,
 * Canvas for UI handlers and Generate for JSON builders. It registers their methods only when the
 * holder exists. It then always registers the platform methods of the given AbstractClass, and as
 * its last step it asks that object for user data through the table it has just filled.
 */
using UnityEngine;

public class InitInterface : MonoBehaviour {
    /// <summary>
    /// Public, so other components can reach the same handler; it is set at the start of Instance
    /// and is null before that.
    /// </summary>
    public EventHandler eventHandler;
    /// <summary>
    /// 加载数据
    /// </summary>
    private LoadJsonData loadJsonData;
    /// <summary>
    /// These loader fields, like loadMusic, saveData and loadExistingFurniture further down, are
    /// filled from LoadData and stay null in a scene without it.
    /// </summary>
    private ModelLoad modelLoad;
    private PictureLoad pictureLoad;
    private TextureLoad textureLoad;
    private LoadBasisData loadBasisData;
    private FurnitureEvent furnitureEvent;
    private LoadPhotoFrame loadPhotoFrame;
    /// <summary>
    /// 用户交互
    /// </summary>
    private ButtonEvent buttonEvent;
    /// <summary>
    /// Filled from Canvas, together with changeWallEvent and changeFloorEvent.
    /// </summary>
    private PictureEvent pictureEvent;
    private PhotoFrameEvent photoFrameEvent;
    private LoadMusic loadMusic;
    private ChangeWallEvent changeWallEvent;
    private ChangeFloorEvent changeFloorEvent;
    /// <summary>
    /// 生成数据
    /// </summary>
    private GenerateFurnitureJson generateFurnitureJson;
    /// <summary>
    /// Set from Canvas first and replaced by Generate's component when both objects exist, so
    /// CycleAllChild is bound to the latter.
    /// </summary>
    private GenerateJson generateJson;
    private LoadExistingFurniture loadExistingFurniture;
    private SaveData saveData;

    /// <summary>
    /// InitMacroClass calls this from Start with the platform object it built.
    /// </summary>
    public void Instance(AbstractClass abstractClass)
    {
        eventHandler = EventHandler.Instance();
        // GameObject.Find returns null when no active object has the name, and null converts to
        // false, so each block is skipped in scenes that lack its holder; Find is repeated for
        // each component and returns the same object each time.
        if (GameObject.Find("LoadData"))
        {
            loadBasisData = GameObject.Find("LoadData").GetComponent<LoadBasisData>();
            loadJsonData = GameObject.Find("LoadData").GetComponent<LoadJsonData>();
            modelLoad = GameObject.Find("LoadData").GetComponent<ModelLoad>();
            pictureLoad = GameObject.Find("LoadData").GetComponent<PictureLoad>();
            textureLoad = GameObject.Find("LoadData").GetComponent<TextureLoad>();
            furnitureEvent = GameObject.Find("LoadData").GetComponent<FurnitureEvent>();
            loadPhotoFrame = GameObject.Find("LoadData").GetComponent<LoadPhotoFrame>();
            loadMusic=GameObject.Find("LoadData").GetComponent<LoadMusic>();
            saveData = GameObject.Find("LoadData").GetComponent<SaveData>();
            loadExistingFurniture = GameObject.Find("LoadData").GetComponent<LoadExistingFurniture>();
            // Key strings differ from method names in places: for example, DataSave goes to
            // saveData while Savedata goes to buttonEvent.
            eventHandler.addEventHandler("loadBasis", loadBasisData.BasisDataLoad);
            eventHandler.addEventHandler("loadJson", loadJsonData.LoadJson);
            eventHandler.addEventHandler("loadModel", modelLoad.loadModel);
            eventHandler.addEventHandler("loadPicture", pictureLoad.loadPicture);
            eventHandler.addEventHandler("loadModelTexture", textureLoad.LoadModelTexture);
            eventHandler.addEventHandler("furnitureLoad", furnitureEvent.FurnitureLoad);
            eventHandler.addEventHandler("photoFrameData", loadPhotoFrame.PhotoFrameData);
            // One LoadMusic component answers three keys: loading, playing and pausing.
            eventHandler.addEventHandler("loadMusic",loadMusic.loadMusic);
            eventHandler.addEventHandler("PlayMusic", loadMusic.PlayMusic);
            eventHandler.addEventHandler("PauseMusic", loadMusic.PauseMusic);
            eventHandler.addEventHandler("DataSave", saveData.DataSave);
            eventHandler.addEventHandler("LoadFurniture", loadExistingFurniture.LoadFurniture);
        }
        // This block registers only Canvas components; generateJson is looked up here, but its
        // CycleAllChild is registered only in the Generate block.
        if (GameObject.Find("Canvas"))
        {
            buttonEvent = GameObject.Find("Canvas").GetComponent<ButtonEvent>();
            pictureEvent = GameObject.Find("Canvas").GetComponent<PictureEvent>();
            photoFrameEvent = GameObject.Find("Canvas").GetComponent<PhotoFrameEvent>();
            changeWallEvent = GameObject.Find("Canvas").GetComponent<ChangeWallEvent>();
            changeFloorEvent = GameObject.Find("Canvas").GetComponent<ChangeFloorEvent>();
            generateJson = GameObject.Find("Canvas").GetComponent<GenerateJson>();
            eventHandler.addEventHandler("ShowMenu", buttonEvent.ShowMenu);
            eventHandler.addEventHandler("OnFurniture", buttonEvent.OnFurniture);
            eventHandler.addEventHandler("NoFurniture", buttonEvent.NoFurniture);
            eventHandler.addEventHandler("PicMenuClose", buttonEvent.PicMenuClose);
            eventHandler.addEventHandler("IsMy", buttonEvent.IsMy);
            eventHandler.addEventHandler("Savedata", buttonEvent.Savedata);
            eventHandler.addEventHandler("AddPicture", pictureEvent.AddPicture);
            eventHandler.addEventHandler("OnChangePicture", pictureEvent.OnChangePicture);
            eventHandler.addEventHandler("DelNullHuaban", pictureEvent.DelNullHuaban);
            eventHandler.addEventHandler("showNullPicture", pictureEvent.ShowNullPicture);
            eventHandler.addEventHandler("ChangePhotoFrame", photoFrameEvent.ChangePhotoFrame);
            eventHandler.addEventHandler("loadWall",changeWallEvent.loadWall);
            eventHandler.addEventHandler("loadFloor",changeFloorEvent.loadFloor);
        }
        // If Canvas exists but Generate does not, generateJson holds the Canvas component, yet no
        // CycleAllChild key is added.
        if (GameObject.Find("Generate"))
        {
            generateFurnitureJson = GameObject.Find("Generate").GetComponent<GenerateFurnitureJson>();
            generateJson = GameObject.Find("Generate").GetComponent<GenerateJson>();
            eventHandler.addEventHandler("CreateJson", generateFurnitureJson.CreateJson);
            eventHandler.addEventHandler("CycleAllChild", generateJson.CycleAllChild);
        }
        // These registrations run in every scene, so the caller must pass a non-null
        // abstractClass; each key forwards to the platform implementation the caller chose.
        eventHandler.addEventHandler("OpenUserList", abstractClass.OpenUserList);
        eventHandler.addEventHandler("OpenChatRoom", abstractClass.OpenChatRoom);
        eventHandler.addEventHandler("ThumbUp", abstractClass.ThumbUp);
        eventHandler.addEventHandler("OpenShare", abstractClass.OpenShare);
        eventHandler.addEventHandler("OpenButton", abstractClass.OpenButton);
        eventHandler.addEventHandler("Finish", abstractClass.Finish);
        eventHandler.addEventHandler("GetUserData", abstractClass.GetUserData);
        eventHandler.addEventHandler("OpenPictureList", abstractClass.OpenPictureList);
        eventHandler.addEventHandler("OpenPhotoFrameList", abstractClass.OpenPhotoFrameList);
        eventHandler.addEventHandler("OpenMessage", abstractClass.OpenMessage);
        eventHandler.addEventHandler("OpenArtInfo", abstractClass.OpenArtInfo);
        eventHandler.addEventHandler("IsSaveData", abstractClass.IsSaveData);
        eventHandler.addEventHandler("OpenMall", abstractClass.OpenMall);
        eventHandler.addEventHandler("GoToExpo", abstractClass.GoToExpo);
        eventHandler.addEventHandler("SaveOk", abstractClass.SaveOk);
        eventHandler.addEventHandler("SaveFailure", abstractClass.SaveFailure);
        // This must stay after the GetUserData registration above, since indexing EventTable with a key
        // that is not yet present throws.
        eventHandler.EventTable["GetUserData"].Invoke("33dd12f4-2c19-4339-b335-c24513bba7cd");
    }
}
