using UnityEngine;

public class InitMacroClass : MonoBehaviour {
    private AbstractClass abstractClass;

    private InitInterface initInterface;

    private DataClass _dataClass;

    void Start()
    {
        _dataClass = DataClass.Initialize();
#if UNITY_ANDROID
        abstractClass =InterfaceFactory.InterfaceInstance("Android");
        Debug.Log("and");
        _dataClass.Terrace = "android"; 
#elif UNITY_IPHONE||UNITY_IOS
        abstractClass=InterfaceFactory.InterfaceInstance("IOS");
        Debug.Log("ios");
        _dataClass.Terrace = "ios"; 
#elif UNITY_WEBGL
        abstractClass=InterfaceFactory.InterfaceInstance("Web");
        Debug.Log("web");
        _dataClass.Terrace = "webgl"; 
#elif UNITY_STANDALONE_WIN
        abstractClass=InterfaceFactory.InterfaceInstance("Window");
        Debug.Log("window");
        _dataClass.Terrace = "window"; 
#elif UNITY_STANDALONE_OSX
		abstractClass=InterfaceFactory.InterfaceInstance("Mac");
        Debug.Log("mac");
        _dataClass.Terrace = "mac"; 
#endif
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.Instance(abstractClass);
    }
}
