/*
 * Checks the settings and start-screen pieces: the frame-rate and anti-aliasing buttons cycle,
 * show their labels and are stored in PlayerPrefs for the next load; the loading text gains a dot
 * every 0.15 s; MyImage only takes clicks inside its polygon; ToolFile.UniconToString passes empty
 * or malformed input through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Play
{
    [Fact]
    public void FrameRateAndAntiAliasingCycleAndAreKept()
    {
        // The engine settings are not reset by Play, so the test sets them before loading and
        // after finishing.
        QualitySettings.antiAliasing = 2;
        Run("scene Pavilion", "wait 0.1");
        Assert.Equal(("120", 120, 120), (Component<Text>("FPS").text, Application.targetFrameRate, PlayerPrefs.GetInt("fps")));
        Assert.Equal(("低", 2), (Component<Text>("AA").text, PlayerPrefs.GetInt("aa")));
        // From 120, each press goes 30, 60, 120, then back to 30.
        foreach (int fps in new[] { 30, 60, 120, 30 })
        {
            Run("send FPS FPS");
            Assert.Equal((fps.ToString(), fps, fps), (Component<Text>("FPS").text, Application.targetFrameRate, PlayerPrefs.GetInt("fps")));
        }
        foreach (var (aa, label) in new[] { (4, "中"), (8, "高"), (2, "低"), (4, "中") })
        {
            Run("send AA AA");
            Assert.Equal((label, aa, aa), (Component<Text>("AA").text, QualitySettings.antiAliasing, PlayerPrefs.GetInt("aa")));
        }
        QualitySettings.antiAliasing = 2;
        // Anti-aliasing is set back to 2, but the reload restores the stored 4.
        Run("scene Pavilion", "wait 0.1");
        Assert.Equal(("30", 30), (Component<Text>("FPS").text, Application.targetFrameRate));
        Assert.Equal(("中", 4), (Component<Text>("AA").text, QualitySettings.antiAliasing));

        // Outside their cycles the buttons do nothing.
        Application.targetFrameRate = 45;
        QualitySettings.antiAliasing = 0;
        Run("send FPS FPS", "send AA AA");
        Assert.Equal((45, 0, "30", "中"), (Application.targetFrameRate, QualitySettings.antiAliasing, Component<Text>("FPS").text, Component<Text>("AA").text));
        QualitySettings.antiAliasing = 2;
    }

    [Fact]
    public void TheLoadingDotsRunEveryPointFifteenSeconds()
    {
        Run("scene Pavilion", "wait 0.02");
        Text text = Component<Text>("LoadingText");
        // The first wait ends at 0.17 s, giving one dot. After six dots, the text falls back to
        // bare Loading.
        foreach (string expected in new[] { "Loading.", "Loading..", "Loading...", "Loading....", "Loading.....", "Loading......", "Loading", "Loading." })
        {
            Run("wait 0.15");
            Assert.Equal(expected, text.text);
        }
    }

    [Fact]
    public void MyImageTakesClicksInsideItsPolygonOnly()
    {
        Run("scene Start", "wait 0.1");
        MyImage image = Component<MyImage>("EnterShape");
        // The triangle (0,0) (100,0) (50,100), moved to (600,300).
        Assert.True(image.IsRaycastLocationValid(new Vector2(650, 330), null));
        Assert.True(image.IsRaycastLocationValid(new Vector2(650, 330), null));
        // Locally this is (10,90). At height 90 the triangle only spans x 45 to 55.
        Assert.False(image.IsRaycastLocationValid(new Vector2(610, 390), null));
        // This point is inside the triangle before the move, but not after it.
        Assert.False(image.IsRaycastLocationValid(new Vector2(50, 30), null));
    }

    [Fact]
    public void AnEmptyNameStaysEmptyAndAMalformedOneStaysAsItCame()
    {
        Assert.Equal("", ToolFile.UniconToString(""));
        // g is not a hex digit, so the escape is left as it is.
        Assert.Equal("\\u5f2g", ToolFile.UniconToString("\\u5f2g"));
    }
}
