/*
 * Drives the toolbar option panels through the Scene helpers. Each test starts a fresh Host and
 * clicks IMGUI controls found in the text of "look". It then checks the listed windows, the log a
 * click prints, or state on Global and the host's R. Clicking an icon opens its panel and closes
 * the unpinned one, while pinned panels stay open. Solo and mute buttons on tracks, bands, tasks
 * and modes steer which question is drawn and played, and Reset on a panel clears them.
 */
using Xunit;

public class PanelTests
{
    /// <summary>
    /// The icons and titles arrays are parallel: icons[i] opens the window titled titles[i], and
    /// the first test relies on that index by index.
    /// </summary>
    static readonly string[] icons = { "[Tasks]", "[Modes]", "[Score]", "[Tracks]", "[Core1]", "[Core2]", "[Delay]", "[Gain]", "[About]" };
    static readonly string[] titles = { "\"Task Options\"", "\"Mode Options\"", "\"Score\"", "\"Track Options\"",
        "\"Core 1 Options\"", "\"Core 2 Options\"", "\"Delay Options\"", "\"Gain Options\"", "\"About\"" };

    [Fact]
    public void ToolbarOpensOnePanelKeepsPinnedOnesAndBlocksAnswers()
    {
        Host host = Scene.Start();
        // After clicking icon i, only window i may be listed. For example, after [Score] (i = 2),
        // look must contain the Score window and no other title, so each click has to close the
        // panel the previous click opened.
        for (int i = 0; i < icons.Length; i++)
        {
            host.Click(icons[i]);
            string look = host.Run("look");
            for (int j = 0; j < titles.Length; j++)
                Assert.Equal(i == j, look.Contains("window " + titles[j]));
        }

        // An open panel swallows answer presses, so attempts stays 0. The "(clear)" control with
        // empty text closes the panel, and the same press then counts.
        host.Run("press Answer0");
        Assert.Equal(0, host.R.attempts);
        host.Click("\"\" (clear)");
        Assert.DoesNotContain("window", host.Run("look"));
        host.Run("press Answer0");
        Assert.Equal(1, host.R.attempts);

        // Pin keeps Track Options open while Tasks opens. Clicking [Tasks] again closes only the
        // unpinned Task Options, and Next still reaches HandleNext with the pinned window shown.
        host.Click("[Tracks]");
        host.Click("[Pin]");
        host.Click("[Tasks]");
        string both = host.Run("look");
        Assert.Contains("window \"Track Options\"", both);
        Assert.Contains("window \"Task Options\"", both);
        host.Click("[Tasks]");
        Assert.Contains("window \"Track Options\"", host.Run("look"));
        Assert.Contains("HandleNext ||", host.Run("press Next"));
    }

    /// <summary>
    /// Returns the last log line starting with "SetPath ||", or null when there is none, so two
    /// logs compare equal when they end on the same path.
    /// </summary>
    static string LastPath(string log) => System.Array.FindLast(log.Split('\n'), line => line.StartsWith("SetPath ||"));

    [Fact]
    public void TrackPanelSolosMutesAndResets()
    {
        Host host = Scene.Start();
        Global G = Global.GetInstance();
        // Core1 keeps the full songs in play; the stems have a list of their own.
        host.Click("[Tasks]");
        host.Click("\"Core1\"", "\"S\"");
        host.Click("[Tracks]");
        host.Click("[Pin]");
        // Row 2 of the current song group is soloed. Its click log already shows the new path, and
        // after the answer the next question is song 2.
        string solo = G.songs[G.GetSongGroup()][2].GetName();
        string log = host.Click("\"" + solo + "\"", "\"S\"");
        Assert.Contains("/Fagen/", log);
        host.Press("Answer0");
        Assert.Contains("Song: 2", host.Run("press Next"));

        host.Click("\"" + solo + "\"", "\"S\"");
        string muted = G.songs[G.GetSongGroup()][5].GetName();
        host.Click("\"" + muted + "\"", "\"M\"");
        Assert.Contains("button \"M\" (red)", host.Run("look"));
        string question = "";
        // With song 5 muted, 60 right answers in a row never draw index 5. The variable question
        // keeps the last round's log for the Reset comparison.
        for (int i = 0; i < 60; i++)
        {
            question = Scene.Capture(host.AnswerRightAndNext);
            Assert.NotEqual(5, host.R.GetLastSongRand());
        }
        host.Click("\"" + muted + "\"", "\"S\"");
        // Reset plays the drawn question again, not the soloed track.
        Assert.Equal(LastPath(question), LastPath(host.Click("\"Reset\"")));
        // The pinned icon is also drawn red, so it is cut out before checking that no row is left
        // red or yellow.
        string look = host.Run("look");
        Assert.DoesNotContain("(red)\n", look.Replace("[Pin] (red)", ""));
        Assert.DoesNotContain("(yellow)", look);
    }

    [Fact]
    public void BandPanelsSoloTheBandMuteItsButtonAndReset()
    {
        Host host = Scene.Start(1);
        Global G = Global.GetInstance();
        string[] panels = { "[Core1]", "[Core2]", "[Delay]", "[Gain]" };
        // For each band panel p, soloing band 3 makes the playing clip band 3 of the current task,
        // and muting band 6 disables Answer6. Reset then clears both flags, enables the answers
        // again and plays the drawn band.
        for (int p = 0; p < 4; p++)
        {
            host.Click(panels[p]);
            host.Click("\"" + G.bands[p][3].GetName() + "\"", "\"S\"");
            Assert.Equal(G.bands[G.GetTask()][3].GetName(), host.R.audioSource.clip.name);
            host.Click("\"" + G.bands[p][6].GetName() + "\"", "\"M\"");
            Assert.Matches("Answer6 \"[^\"]*\" disabled", host.Run("look"));
            host.Click("\"Reset\"");
            Assert.False(G.bands[p][3].GetSolo() || G.bands[p][6].GetMute());
            Assert.DoesNotContain("disabled", host.Run("look"));
            Assert.Equal(G.bands[G.GetTask()][host.R.GetLastEQRand()].GetName(), host.R.audioSource.clip.name);
        }
    }

    [Fact]
    public void TaskAndModePanelsPlayAndHoldTheSoloAndSkipTheMute()
    {
        Host host = Scene.Start();
        host.Click("[Tasks]");
        host.Click("[Pin]");
        // Soloing the Delay task moves the path under Audio/Delay at once, and the AB mode solo
        // adds its own folder beneath it.
        Assert.Contains("SetPath || Audio/Delay/", host.Click("\"Delay\"", "\"S\""));
        host.Click("[Modes]");
        host.Click("[Pin]");
        Assert.Contains("SetPath || Audio/Delay/AB/", host.Click("\"AB\"", "\"S\""));
        host.Click("\"AB\"", "\"S\"");
        host.Click("\"AB\"", "\"M\"");
        // Over 40 questions the Delay solo keeps task 2, and with AB muted mode 0 is the only one
        // drawn.
        for (int i = 0; i < 40; i++)
        {
            host.AnswerRightAndNext();
            Assert.Equal(2, host.R.GetLastTaskRand());
            Assert.Equal(0, host.R.GetLastABRand());
        }
    }

    [Fact]
    public void ScorePanelCountsResetsAndSwitchesDebugWithTheConsole()
    {
        Host host = Scene.Start();
        host.Click("[Score]");
        host.Click("[Pin]");
        Assert.Contains("label \"Attempts: 0\"", host.Run("look"));
        // Answering the drawn band right gives one attempt and one correct, and the score row for
        // that band shows its percentage.
        int band = host.R.GetLastEQRand();
        host.Run("press Answer" + band);
        string look = host.Run("look");
        Assert.Contains("label \"Attempts: 1\"", look);
        Assert.Contains("label \"Correct: 1\"", look);
        Assert.Contains("label \"" + Global.GetInstance().bands[0][band].GetName() + ": 55%\"", look);
        host.Click("\"Reset\"");
        Assert.Contains("label \"Correct: 0\"", host.Run("look"));

        // Turning Debug on makes Next show an "EQ: " popup and adds a [Console] icon whose window
        // lists logged lines. Turning Debug off removes both the icon and the open console.
        host.Click("\"Debug\"");
        Assert.True(Global.GetInstance().GetDebug());
        Assert.Contains("Popup: EQ: ", host.Run("press Next") + host.Run("look"));
        host.Click("[Console]");
        look = host.Run("look");
        Assert.Contains("window \"Console\"", look);
        Assert.Contains("label \"HandleNext || ", look);
        host.Click("\"Debug\"");
        look = host.Run("look");
        Assert.DoesNotContain("[Console]", look);
        Assert.DoesNotContain("window \"Console\"", look);
    }

    [Fact]
    public void AboutShowsTheVersionAndOpensTheSite()
    {
        Host host = Scene.Start();
        // The About panel shows a version label, and its link button calls OpenURL, whose output
        // the click captures.
        host.Click("[About]");
        Assert.Contains("label \"23.9.8\"", host.Run("look"));
        Assert.Contains("OpenURL: https://www.toneapp.example/", host.Click("\"Go to our web site ...\""));
    }
}
