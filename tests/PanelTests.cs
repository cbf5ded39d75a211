/*
 * Runs xUnit checks on the panel stack, the two no-network panels, the button callbacks and the
 * tweens on UI objects. Panels are opened and clicked through World.Play or their own Open and
 * Close, and found by name with GameObject.Find.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void OpeningADefaultPanelClosesTheOlderOneOnceTheNewOneIsOpen()
    {
        World.Start(1);
        UI_NoInter first = null, second = null;
        UI_NoInter.Open(panel => first = panel);
        UI_NoInter.Open(panel =>
        {
            second = panel;
            // The older panel is still alive while the new one's callback runs, and is gone once
            // Open returns.
            Assert.True(first);
        });
        Assert.False(first);
        Assert.Equal(second.gameObject, GameObject.Find("UI_NoInter"));
        second.Close();
        Assert.Null(GameObject.Find("UI_NoInter"));
    }

    [Fact]
    public void PanelsStackByLayerAndOnlyDefaultPanelsReplaceEachOther()
    {
        World.Start(1);
        // Making the prefab a Tip panel lets its two copies stack, and the later default
        // UI_NoInter does not close them.
        Engine.prefabs["UI/UI_NoInterShow"].GetComponent<UI_NoInterShow>().queueType = ViewType.Tip;
        World.Play("open UI_NoInterShow", "open UI_NoInterShow", "open UI_NoInter");
        string[] panels = Engine.objects.Select(obj => obj.name).Where(name => name.StartsWith("UI_")).ToArray();
        Assert.Equal(new[] { "UI_NoInter", "UI_NoInterShow", "UI_NoInterShow" }, panels);
    }

    [Fact]
    public void NoInterRetriesOnlyWithANetworkAndQuitHidesTheWebView()
    {
        World.Start(1);
        // With the network off, Retry keeps the panel open; with it on, Retry closes it.
        World.Play("open UI_NoInter", "net off", "click RetryBtn");
        Assert.NotNull(GameObject.Find("UI_NoInter"));
        World.Play("net on", "click RetryBtn");
        Assert.Null(GameObject.Find("UI_NoInter"));
        // Quit is expected to close the panel, hide the web view and remove the FakeMid object
        // clicked before.
        World.Play("click FakeMid", "open UI_NoInter", "click QuitBtn");
        Assert.Null(GameObject.Find("UI_NoInter"));
        Assert.False(WebManager.instance._webView.shown);
        Assert.Null(GameObject.Find("FakeMid"));
    }

    [Fact]
    public void NoInterShowRetriesOnATapAnywhere()
    {
        World.Start(1);
        World.Play("open UI_NoInterShow", "net off", "click UI_NoInterShow");
        Assert.NotNull(GameObject.Find("UI_NoInterShow"));
        World.Play("net on", "click UI_NoInterShow");
        Assert.Null(GameObject.Find("UI_NoInterShow"));
    }

    [Fact]
    public void ButtonEventsCallBackOnClickPressAndRelease()
    {
        World.Start(3);
        // Only the first three events print; clicking Button1 and pressing Button print nothing.
        World.Play("click Button", "down Button1", "up Button1", "click Button1", "down Button");
        Assert.Equal("我点击了\n我按下了\n我抬起了了\n", World.Log());
    }

    [Fact]
    public void TweensReachTheirTargetsAtTheirSpeedAndFinishOnce()
    {
        World.Start(1);
        var obj = new GameObject("Tweened", typeof(RectTransform), typeof(Text));
        var rect = (RectTransform)obj.transform;
        Text text = obj.GetComponent<Text>();
        int finished = 0;
        // The second position tween replaces the first, whose +100 callback never counts, as the
        // final total of 3 shows.
        rect.TweenPosition(new Vector3(100, 0, 0), 10, () => finished += 100);
        rect.TweenPosition(new Vector3(10, 0, 0), 10, () => finished++);
        text.TweenColor(new Color(0, 0, 0, 1), 1, () => finished++);
        text.TweenValue(0, 20, 20, () => finished++);
        // Each tween needs distance over speed, 10/10, 1/1 and 20/20, the same time, so 25 frames
        // take all three halfway and 35 more finish them.
        for (int frame = 0; frame < 25; frame++)
        {
            Engine.Frame();
        }
        Assert.Equal(5, rect.localPosition.x, 3);
        Assert.Equal(0.5f, text.color.g, 3);
        Assert.Equal("10", text.text);
        Assert.Equal(0, finished);
        for (int frame = 0; frame < 35; frame++)
        {
            Engine.Frame();
        }
        Assert.True(rect.localPosition == new Vector3(10, 0, 0));
        Assert.True(text.color == new Color(0, 0, 0, 1));
        Assert.Equal("20", text.text);
        Assert.Equal(3, finished);
    }
}
