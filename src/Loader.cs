using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Loads a quiz's settings from StreamingAssets/quizzes.xml by its number, saves the current
/// settings there as a new quiz, and mails the quiz's result to the grader at its end.
/// </summary>
public class Loader : MonoBehaviour {
    public static Loader instance { get; private set; }

    private Global G = Global.GetInstance();

    public RandWeight R;
    public ButtonHandler BH;

    private XMLData quiz;

    /// <summary>
    /// The names that a quiz gives G.tasks[0..3] in its elements.
    /// </summary>
    private static readonly string[] taskKeys = { "core1", "core2", "delay", "gain" };

    private string QuizFile() { return Application.streamingAssetsPath + "/quizzes.xml"; }

    private void Awake() {
        if (instance != null && instance != this) {
            Destroy(this);
        } else {
            instance = this;
        }
    }

    /// <summary>
    /// Text that names no quiz, a number or not, only beeps.
    /// </summary>
    public void LoadQuiz(string text) {
        XElement element = null;
        if (int.TryParse(text.Trim(), out int number)) {
            element = XDocument.Load(QuizFile()).Root.Elements("quiz")
                .FirstOrDefault(q => (int)q.Attribute("number") == number);
        }
        if (element == null) {
            R.Beep(4);
            return;
        }
        // XMLData reads its values through the parent of the element it is given.
        quiz = new XMLData(element.Element("version"));
        Debug.Log("Loader::LoadQuiz " + quiz.quizNum + " " + quiz.quizName);

        R.playCheers = quiz.cheers;
        R.playJeers = quiz.jeers;
        R.hints = quiz.hints;
        R.stealth = quiz.stealth;
        Apply(G.modes[0], "nonab");
        Apply(G.modes[1], "ab");
        for (int i = 0; i < taskKeys.Length; i++) {
            Apply(G.tasks[i], taskKeys[i]);
        }
        for (int i = 0; i < 10; i++) {
            Apply(G.songs[0][i], "song" + (i + 1));
            Apply(G.songs[1][i], "song" + (i + 1));
            Apply(G.bands[0][i], "band" + (i + 1));
            BH.MuteBand(i, !G.bands[0][i].GetMute());
        }

        G.SetQuizzing(true);
        R.attempts = 0;
        R.correct = 0;
        R.HandleNext(true);
        R.SetBackgroundImage();
    }

    private void Apply(Block block, string key) {
        block.SetSolo((bool)typeof(XMLData).GetField(key + "solo").GetValue(quiz));
        block.SetMute((bool)typeof(XMLData).GetField(key + "mute").GetValue(quiz));
    }

    /// <summary>
    /// Appends the current settings as a version 2 quiz with the next number and a new uuid.
    /// </summary>
    public void SaveQuiz(string name) {
        XDocument doc = XDocument.Load(QuizFile());
        int number = doc.Root.Elements("quiz").Select(q => (int)q.Attribute("number")).DefaultIfEmpty(0).Max() + 1;
        XElement element = new XElement("quiz", new XAttribute("number", number),
            new XElement("version", 2),
            new XElement("name", name),
            new XElement("uuid", Guid.NewGuid()),
            new XElement("minattempts", 12),
            new XElement("mincorrect", 10),
            new XElement("cheers", R.playCheers),
            new XElement("jeers", R.playJeers),
            new XElement("hints", R.hints),
            new XElement("stealth", R.stealth));
        Add(element, G.modes[1], "ab");
        Add(element, G.modes[0], "nonab");
        for (int i = 0; i < taskKeys.Length; i++) {
            Add(element, G.tasks[i], taskKeys[i]);
        }
        for (int i = 0; i < 10; i++) {
            Add(element, G.songs[G.GetSongGroup()][i], "song" + (i + 1));
            Add(element, G.bands[0][i], "band" + (i + 1));
        }
        doc.Root.Add(element);
        doc.Save(QuizFile());
        Debug.Log("Loader::SaveQuiz " + number + " " + name);
    }

    private void Add(XElement element, Block block, string key) {
        element.Add(new XElement(key + "solo", block.GetSolo()), new XElement(key + "mute", block.GetMute()));
    }

    /// <summary>
    /// Once the quiz's attempts are made, the result goes to the grader by mail and the quiz ends; a
    /// damaged quiz fails whatever the score.
    /// </summary>
    public void CheckQuizEnd() {
        if (R.attempts < quiz.minAttempts) return;
        bool passed = R.correct >= quiz.minCorrect && !G.GetDamaged();
        string subject = "Quiz result: " + quiz.quizName;
        string body = "Student: " + Prefs.instance.GetUserID() + "\n"
            + "Quiz: " + quiz.quizName + " (" + quiz.uuid + ")\n"
            + "Attempts: " + R.attempts + "\n"
            + "Correct: " + R.correct + "\n"
            + "Result: " + (passed ? "passed" : "failed");
        Application.OpenURL("mailto:" + Prefs.instance.GetGraderID()
            + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
        G.SetQuizzing(false);
    }
}
