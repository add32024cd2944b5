using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScenesTests : Scene
{
    Text info;

    // Two scene groups; each scene holds the UI object with UiControl and UiLoader, as the app's do.
    UiLoader TwoGroups()
    {
        System.Action ui = () =>
        {
            var root = Go("UI");
            var control = root.AddComponent<UiControl>();
            control.scenos = new[] { Group(new[] { 0 }, "start"), Group(new[] { 1 }, "first") };
            control.startScena = new[] { 0, 0 };
            control.offSet = new[] { 0, 0 };
            var loader = root.AddComponent<UiLoader>();
            loader.levelInfo = Add<Text>("info", root.transform);
            loader.controlButton = new[] { Go("home", root.transform), Go("back", root.transform) };
            info = info ?? loader.levelInfo;
        };
        Host.AddScene(0, ui);
        Host.AddScene(1, ui);
        Host.Load(0);
        Host.Frame();
        return Object.FindObjectsOfType<UiLoader>()[0];
    }

    // The persistent UiLoader walks the scene groups through Application.LoadLevel.
    [Fact]
    public void NextLoadsTheNextGroupAndBackReturns()
    {
        UiLoader first = TwoGroups();

        first.Next();
        Host.Frames(2);

        Assert.Equal(1, Application.loadedLevel);
        Assert.Single(Object.FindObjectsOfType<UiLoader>());
        Assert.Equal("1.0-A1", info.text);
        Assert.Equal(UiControl.sceneId, info.text);

        first.BackButon();
        Host.Frames(2);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("0.0-A0", info.text);
    }

    // In a player build Escape goes back one step, and quits at the root.
    [Fact]
    public void EscapeGoesBackThenQuitsAtTheRoot()
    {
        TwoGroups().Next();
        Host.Frames(2);

        foreach (bool quits in new[] { false, true })
        {
            Input.SetKey(KeyCode.Escape, true);
            Host.Frame();
            Input.SetKey(KeyCode.Escape, false);
            Host.Frame();
            Assert.Equal(0, Application.loadedLevel);
            Assert.Equal(quits, Host.quit);
        }
    }
}
