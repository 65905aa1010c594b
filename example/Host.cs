/*
 * Stands in for the engine around the app: it builds GameObjects with their components, wires them
 * together, sends the startup messages and then runs frames at real speed. Every object lives in
 * one creation-ordered scene list that Frame, Look and Find walk. IMGUI drawing passes through the
 * static GUI.drawn and GUI.clicked between OnGUI calls. Execute turns a typed command into a
 * click, button press, field submit or input action, then runs frames so the app reacts. Look
 * reports the resulting state as text.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity plays in the app: builds what the scene would hold, sets the fields
/// as the Inspector would, sends the Unity messages, runs frames at real time and carries out typed
/// commands in place of the user's clicks and keys.
/// </summary>
public class Host
{
    /// <summary>How long each command lets the frames run, so delayed click blocks settle.</summary>
    const float settle = 0.2f;

    /// <summary>
    /// Holds every object in creation order, so Find returns the earliest object with a given name
    /// and Frame visits objects in that order.
    /// </summary>
    readonly List<GameObject> scene = new List<GameObject>();
    /// <summary>
    /// A copy of GUI.drawn from the last OnGUI pass; its indices are the numbers that "click N"
    /// refers to.
    /// </summary>
    List<string> lastFrame = new List<string>();

    public readonly GameObject main;
    public readonly RandWeight R;

    public Host()
    {
        // Every toolbar, sidebar and handler sits on this one object, so one SendMessage to it
        // reaches all of them.
        main = Add("Main");
        var toolbars = main.AddComponent<Toolbars>();
        main.AddComponent<Toolbar1>().buttonImage = Icon("Tasks");
        main.AddComponent<Toolbar2>().buttonImage = Icon("Modes");
        main.AddComponent<Toolbar3>().buttonImage = Icon("Score");
        main.AddComponent<Toolbar4>().buttonImage = Icon("Tracks");
        main.AddComponent<Toolbar5>().buttonImage = Icon("Core1");
        main.AddComponent<Toolbar6>().buttonImage = Icon("Core2");
        main.AddComponent<Toolbar7>().buttonImage = Icon("Delay");
        main.AddComponent<Toolbar8>().buttonImage = Icon("Gain");
        main.AddComponent<Toolbar99>().buttonImage = Icon("About");
        var toolbarX = main.AddComponent<ToolbarX>();
        toolbarX.tex = Icon("Console");
        var quizBar = main.AddComponent<ToolbarQuiz>();
        quizBar.buttonImage = Icon("Quiz");
        main.AddComponent<SideBar1>();
        main.AddComponent<SideBar2>();
        main.AddComponent<SideBar3>();
        main.AddComponent<SideBar4>();
        main.AddComponent<SideBar5>();
        main.AddComponent<SideBar6>();
        main.AddComponent<SideBar7>();
        main.AddComponent<SideBar8>();
        main.AddComponent<SideBar99>();
        toolbarX.console = main.AddComponent<Console>();
        R = main.AddComponent<RandWeight>();
        var BH = main.AddComponent<ButtonHandler>();
        var loader = main.AddComponent<Loader>();

        // The popup, the quiz canvas with its background button and fields, the answer buttons.
        GameObject popup = Add("Popup");
        // The popup starts hidden; Look prints its text only while the canvas is enabled.
        R.popupPanel = popup.AddComponent<Canvas>();
        R.popupPanel.enabled = false;
        R.text = Add("PopupText", popup).AddComponent<TextMeshProUGUI>();
        GameObject quiz = Add("Quiz");
        quizBar.canvas = quiz.AddComponent<Canvas>();
        quizBar.canvas.enabled = false;
        quizBar.bg = Add("QuizBackground", quiz).AddComponent<Button>();
        var quizNumber = Add("QuizNumber", quiz);
        quizNumber.AddComponent<TextHandler>().inputField = quizNumber.AddComponent<TMP_InputField>();
        var prefs = quiz.AddComponent<Prefs>();
        prefs.inputFieldMe = Add("Email", quiz).AddComponent<TMP_InputField>();
        prefs.inputFieldGrader = Add("Grader", quiz).AddComponent<TMP_InputField>();

        BH.buttons = new Button[10];
        // Button i answers band i; ButtonHandler.Start attaches listeners by index, so the array
        // must be filled before Start is sent below.
        for (int i = 0; i < 10; i++) BH.buttons[i] = TitledButton("Answer" + i, "");
        BH.nextButton = TitledButton("Next", "Next");
        BH.playButton = TitledButton("PlayPause", "Pause");

        R.audioSource = Add("Audio").AddComponent<AudioSource>();
        R.beepSource = Source("Beep");
        R.cheerSource = Source("Cheer");
        R.jeerSource = Source("Jeer");
        R.hintSource = Add("Hint").AddComponent<AudioSource>();
        R.background = Add("Background").AddComponent<Image>();

        GameObject camera = Add("Camera");
        // Look finds the camera through its Rigidbody, so without this component Look throws on a
        // null Find result.
        camera.AddComponent<Rigidbody>();
        camera.AddComponent<PlayerController>().speed = 2;

        // The references that every panel holds, as the Inspector would set them.
        var icon = new Texture2D { name = "Pin" };
        // Fills the public fields of these components by exact field type, so a field declared as
        // a base or derived type stays unset. Every Texture2D field gets the same "Pin" texture.
        foreach (object component in new object[] { main.GetComponent<SideBar1>(), main.GetComponent<SideBar2>(),
            main.GetComponent<SideBar3>(), main.GetComponent<SideBar4>(), main.GetComponent<SideBar5>(),
            main.GetComponent<SideBar6>(), main.GetComponent<SideBar7>(), main.GetComponent<SideBar8>(),
            main.GetComponent<SideBar99>(), R, BH, loader })
        {
            foreach (var field in component.GetType().GetFields())
            {
                if (field.FieldType == typeof(RandWeight)) field.SetValue(component, R);
                if (field.FieldType == typeof(ButtonHandler)) field.SetValue(component, BH);
                if (field.FieldType == typeof(ToolbarX)) field.SetValue(component, toolbarX);
                if (field.FieldType == typeof(Texture2D)) field.SetValue(component, icon);
            }
        }

        // Each message goes to all objects before the next message is sent. Looping over a copy
        // lets objects be added to the scene during these calls without breaking the loop.
        foreach (string message in new[] { "Awake", "OnEnable", "Start" })
            foreach (GameObject go in scene.ToArray()) go.SendMessage(message);
        RunFor(settle);
    }

    GameObject Add(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // Only the transform is parented; the child still gets its own entry in the scene list.
        if (parent != null) go.transform.SetParent(parent.transform);
        scene.Add(go);
        return go;
    }

    static Texture Icon(string name) => new Texture { name = name };

    Button TitledButton(string name, string title)
    {
        GameObject go = Add(name);
        Add(name + "Text", go).AddComponent<TextMeshProUGUI>().text = title;
        return go.AddComponent<Button>();
    }

    AudioSource Source(string name)
    {
        var source = Add(name).AddComponent<AudioSource>();
        // The clip name is lower-cased, and Look prints it as given here.
        source.clip = new AudioClip { name = name.ToLowerInvariant() };
        return source;
    }

    /// <summary>
    /// Yields null both when no object has the name and when the first match lacks the component.
    /// </summary>
    public T Find<T>(string name) where T : Component =>
        scene.FirstOrDefault(go => go.name == name)?.GetComponent<T>();

    public void Frame(float deltaTime)
    {
        // The frame's deltaTime is the measured time since the previous frame, not a fixed step.
        Time.deltaTime = deltaTime;
        foreach (GameObject go in scene) go.SendMessage("Update");
        foreach (GameObject go in scene) go.SendMessage("FixedUpdate");
        // Cleared right before OnGUI so lastFrame holds only this frame's controls, numbered in
        // draw order.
        GUI.drawn.Clear();
        foreach (GameObject go in scene) go.SendMessage("OnGUI");
        lastFrame = new List<string>(GUI.drawn);
        // A click lasts for one OnGUI pass only; later frames see no click.
        GUI.clicked = -1;
    }

    /// <summary>
    /// The do-while always runs at least one frame, even for zero seconds. Each frame sleeps about
    /// 16 ms, so settle (0.2 s) gives roughly a dozen frames.
    /// </summary>
    public void RunFor(float seconds)
    {
        var clock = Stopwatch.StartNew();
        double last = 0;
        do
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            Frame((float)(now - last));
            last = now;
        } while (last < seconds);
    }

    /// <summary>Carries out one typed command; returns what it shows, if anything.</summary>
    public string Execute(string line)
    {
        // With at most three parts, the last word keeps its inner spaces: "type Email a b" gives
        // words[2] = "a b".
        string[] words = line.Trim().Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "look":
                return Look();
            // Only records the index; the click takes effect in the next Frame's OnGUI, run by the
            // settle below. A non-number throws, and Main reports the exception as an error.
            case "click" when words.Length == 2:
                GUI.clicked = int.Parse(words[1]);
                break;
            case "press" when words.Length == 2:
                Button button = Find<Button>(words[1]);
                if (button == null) return "no button " + words[1] + "\n";
                // A disabled button is reported rather than pressed, as a real click would do
                // nothing.
                if (!button.interactable) return words[1] + " is disabled\n";
                button.onClick.Invoke();
                break;
            case "type" when words.Length >= 2:
                TMP_InputField field = Find<TMP_InputField>(words[1]);
                if (field == null) return "no field " + words[1] + "\n";
                // "type NAME" with no text empties the field and still submits it.
                field.text = words.Length == 3 ? words[2] : "";
                field.onSubmit.Invoke(field.text);
                break;
            case "input" when words.Length == 3:
                // Of several enabled actions with that name, the last one listed is used.
                InputAction action = InputSystem.ListEnabledActions().LastOrDefault(a => a.name == words[1]);
                if (action == null) return "no input action " + words[1] + "\n";
                float[] v = words[2].Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                // All zeros cancels the action, like releasing the key. One value performs a
                // float; otherwise only the first two values are used, so "input Move 1 0"
                // performs Vector2(1, 0).
                if (v.All(x => x == 0)) action.Cancel();
                else if (v.Length == 1) action.Perform(v[0]);
                else action.Perform(new Vector2(v[0], v[1]));
                break;
            case "wait" when words.Length == 2:
                // Returns at once, because the frames have already run for the requested time.
                RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            default:
                // Also reached by a known command with the wrong number of words, which then
                // prints this usage line.
                return "commands: look, click N, press NAME, type NAME TEXT, input ACTION X [Y], wait SECONDS\n";
        }
        // Lets delayed click blocks and listeners settle before the next command or Look.
        RunFor(settle);
        return "";
    }

    /// <summary>The screen as text: IMGUI controls by number, UI buttons, canvases, fields, sound.</summary>
    public string Look()
    {
        var text = new StringBuilder("IMGUI:\n");
        // These numbers are the ones "click N" takes, valid for the frame they were drawn in.
        for (int i = 0; i < lastFrame.Count; i++) text.AppendLine("  " + i + " " + lastFrame[i]);
        text.AppendLine("UI buttons:");
        foreach (GameObject go in scene)
        {
            Button button = go.GetComponent<Button>();
            if (button != null)
                text.AppendLine("  " + go.name + " \"" + go.GetComponentInChildren<TextMeshProUGUI>()?.text + "\""
                    + (button.interactable ? "" : " disabled"));
        }
        text.Append("Canvases shown:");
        foreach (GameObject go in scene)
            if (go.GetComponent<Canvas>() is Canvas canvas && canvas.enabled) text.Append(" " + go.name);
        text.AppendLine();
        if (R.popupPanel.enabled) text.AppendLine("Popup: " + R.text.text);
        foreach (GameObject go in scene)
            if (go.GetComponent<TMP_InputField>() is TMP_InputField field) text.AppendLine("Field " + go.name + ": " + field.text);
        // Prints nothing after the label while no sprite is set.
        text.AppendLine("Background: " + R.background.sprite?.name);
        foreach (GameObject go in scene)
            if (go.GetComponent<AudioSource>() is AudioSource source)
                text.AppendLine("Audio " + go.name + ": " + (source.clip?.name ?? "no clip")
                    + (source.isPlaying ? " playing" : " stopped") + " volume " + source.volume.ToString("0.00"));
        // Throws if no object named Camera carries a Rigidbody.
        Transform camera = Find<Rigidbody>("Camera").transform;
        text.AppendLine("Camera: position " + camera.position + " rotation " + camera.eulerAngles);
        return text.ToString();
    }
}
