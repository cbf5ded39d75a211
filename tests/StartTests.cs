/*
 * Drives the game through the World helper and the engine's frame loop to check four things: the
 * loading screen's percent count, a separate player process fed commands on standard input, the
 * text shown when a card is turned, and the glyph offsets added by the text spacing effect. Each
 * in-process test begins with World.Start, which resets shared engine state, so the tests depend
 * on running one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingCountsToAHundredThenOpensMain()
    {
        // Scene 0 already shows 1% after the single frame that World.Start runs.
        World.Start(0);
        Text label = World.Find<Text>("Label");
        Assert.Equal("Loading：1%", label.text);
        // Frames 1 to 99 add one percent each, so the label reaches 100% while WebManager still
        // does not exist; only the next frame closes the loading panel and creates it.
        for (int frame = 1; frame < 100; frame++)
        {
            Engine.Frame();
        }
        Assert.Equal("Loading：100%", label.text);
        Assert.Null(GameObject.Find("WebManager"));
        Engine.Frame();
        Assert.Null(GameObject.Find("UI_Loading"));
        Assert.NotNull(GameObject.Find("WebManager"));
    }

    [Fact]
    public void PlayerRunsCommandsFromItsInputThroughTheAdSdk()
    {
        // Running the player as a child process with its own device directory keeps its state
        // apart from the in-process World tests.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["UNITY_DEVICE_DIR"] = Directory.CreateTempSubdirectory().FullName;
        using (Process player = Process.Start(start))
        {
            // Closing standard input after the last command ends the command stream, and ReadToEnd
            // returns only once the player closes its output.
            player.StandardInput.Write("wait 3\nclick FakeMid\nsend SDKArgsEventHandle AdsEventHandler 6|a-3-b\n" +
                "send SDKArgsEventHandle RewardCanShow true\nsend SDKArgsEventHandle RewardCanShow false\n" +
                "send SDKArgsEventHandle HasCompleted true\nshow\n");
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            Assert.Contains("web view: loaded https://www.play-portal.example/page/home", output);
            Assert.Contains("允许播放的奖励CID为rewardLoadedAda-3-b", output);
            // Type 3 must be requested exactly once across the reward-availability events, while
            // type 1 need only appear somewhere.
            Assert.Single(Regex.Matches(output, "ad SDK: loadNextAd type 3"));
            Assert.Contains("ad SDK: loadNextAd type 1", output);
            Assert.Contains("WebView web view showing https://www.game-portal.example/single/submit", output);
        }
    }

    [Fact]
    public void TurnCardShowsDrawsLeftElseTwentyPoints()
    {
        World.Start(1);
        // TurnCard(5, 2) reads 3 draws, matching 5 minus 2; TurnCard(2, 2) leaves none, so the
        // label falls back to 20 points.
        TurnCardManager.instance.TurnCard(5, 2);
        Assert.Equal("3 draws", World.Find<Text>("SubValue").text + " " + World.Find<Text>("SubType").text);
        TurnCardManager.instance.TurnCard(2, 2);
        Assert.Equal("20 points", World.Find<Text>("SubValue").text + " " + World.Find<Text>("SubType").text);
    }

    [Fact]
    public void TextSpacingMovesEachGlyphBySpacingTimesItsIndexInTheLine()
    {
        World.Start(1);
        Text text = World.Find<Text>("TextSpacing");
        text.GetComponent<TextSpacing>()._textSpacing = 2;
        text.text = "ab\ncd";
        var vertices = text.BuildMesh();
        // Every fourth vertex starts a glyph quad: with spacing 2 and 10-wide glyphs the x values
        // run 0, 12, 24 for a, b and the newline, then return to 0, 12 on the second line because
        // the index restarts there.
        Assert.Equal(new float[] { 0, 12, 24, 0, 12 }, vertices.Where((v, i) => i % 4 == 0).Select(v => v.position.x));
        // Each quad stays 10 wide, so spacing moves glyphs without stretching them.
        Assert.All(Enumerable.Range(0, 5), quad => Assert.Equal(10, vertices[quad * 4 + 3].position.x - vertices[quad * 4 + 1].position.x));
    }
}
