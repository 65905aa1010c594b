using UnityEngine;

/// <summary>
/// Floating panel for the tasks: one row per task with solo and mute toggles, a reset button, a
/// pin and click-outside-to-close. Slot 0 of the click-blocking flags belongs to this panel.
/// </summary>
public class SideBar1 : MonoBehaviour
{
  #region Task
    Global G = Global.GetInstance(); 

    public RandWeight R;
    public ButtonHandler BH;
    public Texture2D icon;
    public ToolbarX toolbarX;

    Vector2 scrollPosition = new Vector2(0, 0);

    private Rect windowRect;
    private Rect titleBarRect = new Rect(0f, 0f, 10000f, 40f);
    private GUIContent clearLabel = new GUIContent("Reset", "Reset the Score.");

    const int margin = 8, mm = 60;

    private bool show = false, targeted = false;

    public void Update()
    {
        if (!show) return;
    }

    public void ShowHide()
    {
        show = !show;
        // Clicks are blocked only while the panel is open and unpinned, so a pinned panel lets
        // clicks reach what lies beneath it.
        G.SetBlockClicks(0, show && !targeted);
    }

    public void Hide()
    {
        show = false;
        // Hiding always releases the click block, whatever the pin state.
        G.SetBlockClicks(0, false);
    }

    public void Show()
    {
        // Unlike ShowHide, this leaves the click-blocking flag as it was.
        show = true;
    }

    public bool GetTarget()
    {
        return targeted;
    }
    private float scale = 1f;

    private GUIStyle defaultLabelStyle;
    private GUIStyle buttonStyle;
    private GUIStyle windowStyle;
    int defaultTextSize;

    int icon_width, font_size;
    private void Awake()
    {
        Debug.Log("SideBar1::Awake");

        // Sizes are tied to a 1000-pixel-wide reference; at 1920 wide, scale is 1.92, icon_width
        // 84 and font_size 38.
        int w = Screen.width; scale = w / 1000.0f;

        icon_width = 44 * w / 1000;
        font_size = 20 * w / 1000;

        // The panel sits below the icon row and runs to the bottom; at 1920x1080 it starts at y =
        // 8 + 84 + 26.88 = 118.88 and is 949.12 tall.
        windowRect = new Rect(margin, margin + icon_width + 14 * scale, 444 * scale, Screen.height - (margin + icon_width + 14 * scale) - 32 + 20);
    }

    void OnGUI()
    {
        if (!show)
            return;

        // Init
        if (buttonStyle == null)
        {
            buttonStyle = new GUIStyle("Button");
            buttonStyle.fontSize = (int)(20 * scale);
        }
        if (windowStyle == null)
        {
            windowStyle = new GUIStyle("Window");
            // Top padding follows the font size so the title text fits above the content.
            windowStyle.fontSize = (int)(20 * scale); windowStyle.padding.top = font_size + 4;
        }
        if (defaultLabelStyle == null)
        {
            defaultLabelStyle = new GUIStyle(GUI.skin.label);
            defaultTextSize = GUI.skin.label.fontSize;
            defaultLabelStyle.fontSize = font_size; defaultLabelStyle.padding.top = 9; defaultLabelStyle.padding.left = 4;
            defaultLabelStyle.margin.left = font_size - margin;
        }

        // 1. Draw window. It registers callback methods that draw inside the window.
        windowRect = GUILayout.Window(0456781, windowRect, SideBarWindow, "Task Options", windowStyle);
    }

    void SideBarWindow(int windowID)
    {
        ///***** Pin/Target*/
        Color c = GUI.color; if (targeted) GUI.color = Color.grey; else GUI.color = Color.red;
        if (GUI.Button(new Rect(windowRect.width - 33, 5, 28, 24), icon)) { Debug.Log("target"); targeted = !targeted; G.SetBlockClicks(0, show && !targeted); }
        GUI.color = c;

        Color defaultColor = GUI.color;

        GUILayout.BeginHorizontal();
        GUILayout.Label("", defaultLabelStyle, GUILayout.Height(14));
        GUILayout.EndHorizontal();

        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        int n = G.tasks.Count;

        for (int i = 0; i < n; i++)
        {
            Block block = G.tasks[i];
            GUILayout.BeginHorizontal();
            GUILayout.Label(block.GetName(), defaultLabelStyle);

            if (G.GetDebug()) GUILayout.Label(block.GetOdds().ToString(), defaultLabelStyle);

            // A soloed task is forced unmuted and its odds recomputed on every repaint while it
            // stays soloed.
            if (block.GetSolo()) { GUI.color = Color.yellow; block.SetMute(false); G.UpdateCurrentTaskOdds(); }
            if (GUILayout.Button("S", buttonStyle, GUILayout.Width(36 * scale), GUILayout.Height(36 * scale)))
            {
                Debug.Log("Swt");
                if (G.GetQuizzing()) R.Beep(5); block.ToggleSolo();
                
                // Turning solo on clears the solo on every other task first, so at most one stays
                // soloed; turning it off hands control back to R.Restore.
                if (block.GetSolo()){ G.ClearTaskSolos(i); R.SetWiseTask(i, true); }
                else R.Restore();
            }
            GUI.color = defaultColor;

            if (block.GetMute()) GUI.color = Color.red;
            if (GUILayout.Button("M", buttonStyle, GUILayout.Width(36 * scale), GUILayout.Height(36 * scale)))
            {
                Debug.Log("M");
                if (G.GetQuizzing()) R.Beep(5); block.ToggleMute(); G.UpdateCurrentTaskOdds();
            }
            GUI.color = defaultColor;

            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView();

        GUI.contentColor = Color.white;

        GUILayout.BeginHorizontal();

        if (GUILayout.Button(clearLabel, buttonStyle, GUILayout.Height(40 * scale)))
        {
            for (int i = 0; i < n; i++)
            {
                // Odds are recomputed after each task is cleared, so they end up consistent once
                // the loop has finished.
                Block block = G.tasks[i]; block.SetSolo(false); block.SetMute(false); G.UpdateCurrentTaskOdds();
            }
            R.Restore();
        }

        GUILayout.EndHorizontal();

        // A clear colour makes the next button invisible while it stays clickable.
        GUI.color = Color.clear;

        // This button covers the whole window below the title strip and is drawn last, so it only
        // takes clicks that no earlier control handled, giving click-outside-to-close inside the
        // panel.
        if (GUI.Button(new Rect(0, 40, 2048, 2048), ""))
        {
            Hide();
        }

        // Dragging works only from the top 40 pixels; the 10000 width reaches the full window
        // width at any scale.
        GUI.DragWindow(titleBarRect);
    }
    #endregion Task
}
