/*
 * Drives the whole scene through Scene.Start and a Host that runs text commands such as "press"
 * and "look", clicks drawn controls by their recorded text, and reads R and the Global singleton
 * directly. The tests cover scoring and repeated guesses, the rule that Next needs a guess,
 * drawing under mute and solo, play and pause, the win bar with and without debug, and the
 * arithmetic of UpdateWeights and the starting odds. Pressing "Answer" followed by GetLastEQRand
 * gives the right answer, as the first test checks.
 */
using System.Linq;
using Xunit;

public class AnswerTests
{
    [Fact]
    public void RightAnswerScoresAndCheersOnceWrongAnswerJeers()
    {
        Host host = Scene.Start();
        host.Run("press Answer" + host.R.GetLastEQRand());
        Assert.Equal(1, host.R.attempts);
        Assert.Equal(1, host.R.correct);
        Assert.Contains("Audio Cheer: cheer playing", host.Run("look"));
        // A second answer to the same question only shows the popup, so attempts stay at 1.
        Assert.Contains("Popup: Already guessed. Maybe click 'Next' ... ?", host.Run("press Answer0") + host.Run("look"));
        Assert.Equal(1, host.R.attempts);

        host.Run("press Next");
        int band = host.R.GetLastEQRand();
        int bias = Global.GetInstance().bands[0][band].bias;
        // (band + 1) % 10 picks a different band and wraps 9 to 0, so this answer is wrong and
        // costs that band one point of bias.
        host.Run("press Answer" + (band + 1) % 10);
        Assert.Equal(bias - 1, Global.GetInstance().bands[0][band].bias);
        Assert.Equal(2, host.R.attempts);
        Assert.Equal(1, host.R.correct);
        Assert.Contains("Audio Jeer: jeer playing", host.Run("look"));
    }

    [Fact]
    public void NextNeedsAnAnswerThenDrawsHonouringMutesAndSolos()
    {
        Host host = Scene.Start();
        host.Run("press Next");
        Assert.Contains("Popup: Need to guess first...", host.Run("look"));
        host.Run("press Answer0");
        Assert.Contains("HandleNext ||", host.Run("press Next"));
        Assert.True(host.R.needsToGuess);

        host.Click("[Core1]");
        host.Click("[Pin]");
        host.Click("\"phase\"", "\"M\"");
        // After the mute, the look output shows Answer1 disabled, and the next 60 draws never pick
        // band 1.
        Assert.Matches("Answer1 \"[^\"]*\" disabled", host.Run("look"));
        for (int i = 0; i < 60; i++)
        {
            host.AnswerRightAndNext();
            Assert.NotEqual(1, host.R.GetLastEQRand());
        }

        // Soloing the band labelled hum makes every following draw band 9.
        host.Click("\"hum\"", "\"S\"");
        for (int i = 0; i < 10; i++)
        {
            host.AnswerRightAndNext();
            Assert.Equal(9, host.R.GetLastEQRand());
        }
    }

    [Fact]
    public void PlayPauseStopsAndReplaysTheSameQuestion()
    {
        Host host = Scene.Start();
        string clip = host.R.audioSource.clip.name;
        host.Run("press PlayPause");
        string look = host.Run("look");
        Assert.Contains("PlayPause \"Play\"", look);
        Assert.Contains("Audio Audio: " + clip + " stopped", look);
        host.Run("press PlayPause");
        look = host.Run("look");
        Assert.Contains("PlayPause \"Pause\"", look);
        Assert.Contains("Audio Audio: " + clip + " playing", look);
    }

    /// <summary>Right answers until the popup names a winner; the number it took.</summary>
    static int AnswersToWin(bool debug)
    {
        Host host = Scene.Start(7);
        Global.GetInstance().SetDebug(debug);
        for (int answers = 1; answers <= 3000; answers++)
        {
            host.Press("Answer" + host.R.GetLastEQRand());
            if (host.R.text.text == "We have a winner !!!!") return answers;
            host.Press("Next");
        }
        return int.MaxValue;
    }

    [Fact]
    public void EnoughRightAnswersWinAndDebugLowersTheBar()
    {
        int normal = AnswersToWin(false);
        int debug = AnswersToWin(true);
        Assert.True(normal < int.MaxValue);
        Assert.True(debug < normal);
        // After the win, every band has a bias of at least 3.
        Assert.All(Global.GetInstance().bands[0], band => Assert.True(band.bias >= 3));
    }

    [Fact]
    public void WeightsMoveOnePointAndOddsStayAtLeastOne()
    {
        Scene.Start();
        Global G = Global.GetInstance();
        G.SetSongGroup(0);
        // Twenty right answers on band 0 raise its bias to 20, yet its odds stay at 1. Song 2's
        // odds are 1, mode 1's are 30 and task 3's are 5.
        for (int i = 0; i < 20; i++) G.UpdateWeights(0, 2, 1, 3, true);
        Assert.Equal(20, G.bands[0][0].bias);
        Assert.Equal(1, G.bands[0][0].GetOdds());
        Assert.Equal(1, G.songs[0][2].GetOdds());
        Assert.Equal(30, G.modes[1].GetOdds());
        Assert.Equal(5, G.tasks[3].GetOdds());

        // One wrong answer on band 3 drops its bias to -1 and gives odds of 51. It also raises
        // song 2's odds to 2 and mode 1's to 31, and leaves mode 0 at 50.
        G.UpdateWeights(3, 2, 1, 3, false);
        Assert.Equal(-1, G.bands[0][3].bias);
        Assert.Equal(51, G.bands[0][3].GetOdds());
        Assert.Equal(2, G.songs[0][2].GetOdds());
        Assert.Equal(31, G.modes[1].GetOdds());
        Assert.Equal(50, G.modes[0].GetOdds());
    }

    [Fact]
    public void StartingOddsMeetTheQuotasAndBiasAloneDoesNotWin()
    {
        Scene.Start();
        Global G = Global.GetInstance();
        Assert.Equal(0, G.GetABOdds());
        Assert.Equal(0, G.GetEQOdds());
        // Tasks 1 to 4 weigh 25, 50, 75 and 100.
        Assert.Equal(new[] { 25, 50, 75, 100 }, Enumerable.Range(1, 4).Select(G.GetTaskWeight));
        G.SetSongGroup(1);
        Assert.Equal(0, G.GetSongOdds());

        // A bias of 10 on every band is still not a win.
        foreach (Block band in G.bands[0]) band.bias = 10;
        Assert.False(G.CheckForPlayerWin());
        G.bands[0][4].SetMute(true);
        // A muted band's current odds fall to 0, and the EQ chances are then expected to be 335 -
        // 60.
        Assert.Equal(0, G.bands[0][4].GetCurrentOdds());
        Assert.Equal(335 - 60, G.GetEQChances());
    }
}
