using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Play
{
    static readonly string[] Calls = { "OpenUserList", "OpenChatRoom", "ThumbUp", "OpenShare", "OpenButton", "Finish", "GetUserData",
        "OpenPhotoFrameList", "OpenPictureList", "OpenMessage", "OpenArtInfo", "OpenMall", "GoToExpo", "SaveOk", "SaveFailure" };

    // For the build under test (-p:UnityPlatform=...): the hall starts with that platform's bridge.
    [Fact]
    public void TheHallStartsWithThePlatformsBridgeAndAsksForTheUser()
    {
        string heard = NativeOutput(() => Run("scene Start", "send Start LoadCreate 2", "wait 0.1")) + Printed;
#if UNITY_IOS
        Assert.Contains("[ios] _GetUserData(\"33dd12f4-2c19-4339-b335-c24513bba7cd\")", heard);
        Assert.Equal("ios", DataClass.Initialize().Terrace);
#elif UNITY_WEBGL
        Assert.Contains("[page] GetUserData(\"33dd12f4-2c19-4339-b335-c24513bba7cd\")", heard);
        Assert.Equal("webgl", DataClass.Initialize().Terrace);
#else
        Assert.Contains("[android] GetUserData(\"33dd12f4-2c19-4339-b335-c24513bba7cd\")", heard);
        Assert.Equal("android", DataClass.Initialize().Terrace);
#endif
        Assert.Equal("Pavilion", Application.loadedLevelName);
    }

    static string Fire(string name, string arg) => NativeOutput(() => EventHandler.Instance().EventTable[name](arg));

    [Fact]
    public void EveryBridgeCallReachesItsHostUnchanged()
    {
        Run("scene Block", "wait 0.1");
        InitInterface init = Component<InitInterface>("Initialize");
        foreach (var (platform, heard) in new[] { ("Android", "[android] {0}(\"{1}\")"), ("IOS", "[ios] _{0}(\"{1}\")"), ("Web", "[page] {0}(\"{1}\")") })
        {
            AbstractClass bridge = InterfaceFactory.InterfaceInstance(platform);
            init.Instance(bridge);
            foreach (string call in Calls)
                Assert.Contains(string.Format(heard, call, call + " 参数"), Fire(call, call + " 参数") + Printed);
            // An unknown name keeps the bridge made before.
            Assert.Same(bridge, InterfaceFactory.InterfaceInstance("Windows"));
        }
    }

    [Fact]
    public void IsSaveDataAnswersFromTheChangeFlagsOnEachBridge()
    {
        Run("scene Block", "wait 0.1");
        InitInterface init = Component<InitInterface>("Initialize");
        DataClass data = DataClass.Initialize();
        init.Instance(InterfaceFactory.InterfaceInstance("Android"));
        data.IsMenuOpen = false;
        Fire("IsSaveData", "x");
        Assert.Contains("[android] IsSaveData(\"false\")", Printed);
        Assert.True(data.IsMenuOpen);
        data.IsChangeFurn = true;
        Fire("IsSaveData", "x");
        Assert.Contains("[android] IsSaveData(\"true\")", Printed);

        init.Instance(InterfaceFactory.InterfaceInstance("IOS"));
        Assert.Contains("[ios] _IsSaveData(\"true\")", Fire("IsSaveData", "x"));
        data.IsChangeFurn = false;
        Assert.Equal("", Fire("IsSaveData", "x"));
        Assert.Contains("[ios] _Return(\"\")", NativeOutput(() => Run("wait 0.1")));
        Assert.Equal("NullScenes", Application.loadedLevelName);

        init.Instance(InterfaceFactory.InterfaceInstance("Web"));
        data.IsMenuOpen = false;
        Fire("IsSaveData", "x");
        Assert.Contains("[page] IsSaveData(\"x\")", Printed);
        Assert.False(data.IsMenuOpen);
    }

    [Fact]
    public void TheLanguageComesFromTheAndroidAppAndSwitchesTheImages()
    {
        Run("scene Start", "wait 0.1");
        Assert.Contains("[android] GetInternationalization(\"\")", Printed);
        Run("send Start ButtonText en", "wait 0.1");
        Assert.Equal(new[] { "title_usa", "enter_usa" }, new[] { "Title", "EnterLabel" }.Select(n => Component<Image>(n).sprite.name));
        Run("send Start ButtonText zh", "wait 0.1");
        Assert.Equal(new[] { "title_chinese", "enter_chinese" }, new[] { "Title", "EnterLabel" }.Select(n => Component<Image>(n).sprite.name));
    }
}
