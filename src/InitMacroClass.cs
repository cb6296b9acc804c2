using UnityEngine;

public class InitMacroClass : MonoBehaviour {
    private AbstractClass abstraceClass;

    private InitInterface initInterfae;

    private DataClass _dataClass;

    void Start()
    {
        _dataClass = DataClass.Initialize();
#if UNITY_ANDROID
        abstraceClass =InterfaceFactory.InterfaceInstance("Android");
        Debug.Log("and");
        _dataClass.Terrace = "android"; 
#elif UNITY_IPHONE||UNITY_IOS
        abstraceClass=InterfaceFactory.InterfaceInstance("IOS");
        Debug.Log("ios");
        _dataClass.Terrace = "ios"; 
#elif UNITY_WEBGL
        abstraceClass=InterfaceFactory.InterfaceInstance("Web");
        Debug.Log("web");
        _dataClass.Terrace = "webgl"; 
#elif UNITY_STANDALONE_WIN
        abstraceClass=InterfaceFactory.InterfaceInstance("Window");
        Debug.Log("window");
        _dataClass.Terrace = "window"; 
#elif UNITY_STANDALONE_OSX
		abstraceClass=InterfaceFactory.InterfaceInstance("Mac");
        Debug.Log("mac");
        _dataClass.Terrace = "mac"; 
#endif
        initInterfae = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterfae.Instance(abstraceClass);
    }
}
