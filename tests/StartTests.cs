using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void InitializeAsksTheAndroidAppForTheUser()
    {
        Scene("Init", "[{\"name\":\"Initialize\",\"components\":{\"InitMacroClass\":{},\"InitInterface\":{}}}]");
        Engine.Frame();
        Assert.Contains("[android] GetUserData(\"33dd12f4-2c19-4339-b335-c24513bba7cd\")", Printed);
        Assert.Equal("android", DataClass.Initialize().Terrace);
    }
}
