using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-game log: collects what Debug.Log writes and lists it in a window while shown. ToolbarX's
/// button, shown in debug mode, opens and closes it.
/// </summary>
public class Console : MonoBehaviour
{
    private List<string> lines = new List<string>();
    private const int maxLines = 50;

    private Vector2 scrollPosition = new Vector2(0, 0);
    private Rect windowRect;
    private Rect titleBarRect = new Rect(0f, 0f, 10000f, 40f);

    private bool show = false;

    private void Awake()
    {
        int w = Screen.width;
        windowRect = new Rect(w / 4, Screen.height / 4, w / 2, Screen.height / 2);
    }

    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    // Only the latest lines are kept.
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        lines.Add(logString);
        if (lines.Count > maxLines) lines.RemoveAt(0);
    }

    public void SetShow(bool b)
    {
        show = b;
    }

    public void ShowHide()
    {
        show = !show;
    }

    void OnGUI()
    {
        if (!show)
            return;

        windowRect = GUILayout.Window(0123456, windowRect, ConsoleWindow, "Console", GUI.skin.window);
    }

    void ConsoleWindow(int windowID)
    {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        foreach (string line in lines)
        {
            GUILayout.Label(line);
        }
        GUILayout.EndScrollView();

        GUI.DragWindow(titleBarRect);
    }
}
