/*
 * Tests the quiz flow. Typing a number into QuizNumber loads that quiz: it sets quizzing on
 * Global, applies the quiz's solos, mutes and switches, resets the counts and redraws the
 * question. A name after a dot saves the current settings as a new quiz, while an out-of-range or
 * non-numeric value only shows a popup. Once the attempts are done, the result is mailed through
 * OpenURL to the grader, and both email fields carry over through Prefs into later runs.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class QuizTests
{
    [Fact]
    public void QuizIconShowsTheCanvasWhichBlocksAnswersUntilItsBackgroundIsPressed()
    {
        Host host = Scene.Start();
        host.Click("[Quiz]");
        Assert.Contains("Canvases shown: Quiz", host.Run("look"));
        host.Run("press Answer0");
        Assert.Equal(0, host.R.attempts);
        // The Quiz canvas blocks answers until its background is pressed. The regex keeps only the
        // "Canvases shown" line, since "Quiz" also appears elsewhere in look.
        host.Run("press QuizBackground");
        Assert.DoesNotContain("Quiz", Regex.Match(host.Run("look"), "Canvases shown:.*").Value);
        host.Run("press Answer0");
        Assert.Equal(1, host.R.attempts);
    }

    [Fact]
    public void LoadingAQuizAppliesItsSettingsAndUnknownNumbersBeep()
    {
        Host host = Scene.Start();
        Global G = Global.GetInstance();
        Assert.Contains("Popup: Quiz out of range. Try a smaller number.", host.Run("type QuizNumber 99") + host.Run("look"));
        // The popup is disabled by hand so that the second message must come from the newly typed
        // value.
        host.R.popupPanel.enabled = false;
        Assert.Contains("Popup: Quiz out of range.", host.Run("type QuizNumber two") + host.Run("look"));
        Assert.False(G.GetQuizzing());

        // One answer is counted first, so the load can be seen resetting attempts to 0.
        host.Run("press Answer0");
        // Quiz 2 disables answers 8 and 9, fixes task 0 and mode 0, mutes song 7 of group 1 and
        // asks for a guess. A right answer then counts without the cheer playing.
        host.Run("type QuizNumber 2");
        string look = host.Run("look");
        Assert.Matches("Answer8 \"hiss\" disabled", look);
        Assert.Matches("Answer9 \"hum\" disabled", look);
        Assert.True(G.GetQuizzing());
        Assert.True(host.R.needsToGuess);
        Assert.Equal(0, host.R.attempts);
        Assert.Equal(0, host.R.GetLastTaskRand());
        Assert.Equal(0, host.R.GetLastABRand());
        Assert.True(G.songs[1][7].GetMute());
        host.Run("press Answer" + host.R.GetLastEQRand());
        Assert.Equal(1, host.R.correct);
        Assert.Contains("Audio Cheer: cheer stopped", host.Run("look"));

        // Loading quiz 1 next undoes quiz 2's mute and mutes band 6 of task 0 instead, so each
        // load replaces the earlier settings.
        Assert.Contains("Loader::LoadQuiz 1 Stereo faults", host.Run("type QuizNumber 1"));
        Assert.False(G.bands[0][5].GetMute() || G.songs[1][7].GetMute());
        Assert.True(G.bands[0][6].GetMute());
    }

    [Fact]
    public void SavedQuizBringsTheSameSolosAndMutesBack()
    {
        Host host = Scene.Start();
        Global G = Global.GetInstance();
        host.Click("[Modes]");
        host.Click("\"AB\"", "\"S\"");
        host.Click("[Core1]");
        host.Click("\"eq\"", "\"M\"");
        // The log line "Loader::SaveQuiz <n> Mine" gives the number the save was assigned, read
        // from the regex group.
        string log = host.Run("type QuizNumber .Mine");
        string number = Regex.Match(log, "Loader::SaveQuiz (\\d+) Mine").Groups[1].Value;

        // The solo and mute are cleared by hand, so only loading the saved number can bring them
        // back.
        G.modes[1].SetSolo(false);
        G.bands[0][6].SetMute(false);
        Assert.Contains("Loader::LoadQuiz " + number + " Mine", host.Run("type QuizNumber " + number));
        Assert.True(G.modes[1].GetSolo());
        Assert.True(G.bands[0][6].GetMute());
        Assert.False(G.bands[0][5].GetMute() || G.tasks[0].GetSolo());
        Assert.Matches("Answer6 \"[^\"]*\" disabled", host.Run("look"));
    }

    /// <summary>
    /// Fills both email fields and loads quiz 2. When damage is set, it mutes Core1 on the task
    /// panel and closes it. It returns the log of 12 right answers, which is where the mail URL is
    /// printed.
    /// </summary>
    static string MailedResult(Host host, bool damage)
    {
        host.Run("type Email student@school.example");
        host.Run("type Grader grader@school.example");
        host.Run("type QuizNumber 2");
        if (damage)
        {
            host.Click("[Tasks]");
            host.Click("\"Core1\"", "\"M\"");
            host.Click("\"\" (clear)");
        }
        return Scene.Capture(() =>
        {
            for (int i = 0; i < 12; i++) host.AnswerRightAndNext();
        });
    }

    [Fact]
    public void ResultIsMailedToTheGraderAfterTheAttemptsAndADamagedQuizFails()
    {
        Host host = Scene.Start();
        // The mailto text is percent-escaped, so it is unescaped before matching. The damaged run
        // still scores 12 correct but fails.
        string mail = Uri.UnescapeDataString(MailedResult(host, false));
        Assert.Contains("OpenURL: mailto:grader@school.example?subject=", mail);
        Assert.Contains("Student: student@school.example", mail);
        Assert.Contains("Core 1 without noise (6f1c2a9e-3b47-4d85-9e0a-2c7d5b8f4a13)", mail);
        Assert.Contains("Attempts: 12\nCorrect: 12\nResult: passed", mail);
        Assert.False(Global.GetInstance().GetQuizzing());

        mail = Uri.UnescapeDataString(MailedResult(Scene.Start(), true));
        Assert.Contains("Correct: 12\nResult: failed", mail);
    }

    [Fact]
    public void EmailsAreKeptForTheNextRun()
    {
        Host host = Scene.Start();
        // A fresh unique address means no value saved by an earlier run can satisfy the check.
        string me = "me" + Guid.NewGuid().ToString("N") + "@school.example";
        host.Run("type Email " + me);
        host.Run("type Grader teacher@school.example");
        // The scene loaded again keeps the first Prefs, which fills and saves the new fields.
        Host again = new Host();
        Assert.Contains("Field Email: " + me, again.Run("look"));
        me = "again" + me;
        again.Run("type Email " + me);
        // The kept Prefs is one of the first load's objects, and saves in their frames.
        host.Frame(0);
        // Scene.Start clears the Prefs singleton, so this look shows what was saved: the second
        // email and the grader.
        string look = Scene.Start().Run("look");
        Assert.Contains("Field Email: " + me, look);
        Assert.Contains("Field Grader: teacher@school.example", look);
    }

    [Fact]
    public void QuizSwitchesPlayHintsHideTheTaskAndSilenceJeers()
    {
        Host host = Scene.Start();
        host.Run("type QuizNumber 2");
        string look = host.Run("look");
        Assert.Contains("Audio Hint: none playing", look);
        Assert.Contains("Background: Logo", look);
        // With quiz 2's hints on, the hint volume rises by at least 0.01 within a second and stays
        // at or below 0.2, and the background shows the logo instead of the task.
        float volume = host.R.hintSource.volume;
        host.Run("wait 1");
        Assert.InRange(host.R.hintSource.volume, volume + 0.01f, 0.2f);

        // (drawn + 1) % 8 is always a wrong band; for example, drawn 7 gives 0. Quiz 2 keeps the
        // jeer stopped, while quiz 1 plays it.
        host.Run("press Answer" + (host.R.GetLastEQRand() + 1) % 8);
        Assert.Contains("Audio Jeer: jeer stopped", host.Run("look"));

        host.Run("type QuizNumber 1");
        look = host.Run("look");
        Assert.Contains("Background: Core1", look);
        host.Run("press Answer" + (host.R.GetLastEQRand() + 1) % 6);
        Assert.Contains("Audio Jeer: jeer playing", host.Run("look"));
    }
}
