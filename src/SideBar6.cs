/*
 * Draws the "Core 2 Options" IMGUI window for the blocks of Global's band list 1, each row with a
 * name, debug-mode odds, and S and M buttons. Solo and mute changes recompute Global's EQ odds and
 * set the row's answer-button state through BH.MuteBand. A new solo is reported to R, while
 * unsoloing or Reset makes R restore. Global's click-blocking flag for slot 5 is on only while
 * shown and unpinned. A click on empty window space hides it.
 */
using UnityEngine;
public class SideBar6 : MonoBehaviour
{
  #region Effect
    Global G = Global.GetInstance();

    public RandWeight R;
    public ButtonHandler BH;
    public Texture2D icon;
    public ToolbarX toolbarX;

    Vector2 scrollPosition = new Vector2(0, 0);

    const int margin = 8, mm = 60;

    private bool show = false, targeted = false;
    private Rect windowRect;
    private Rect titleBarRect = new Rect(0f, 0f, 10000f, 40f);
    private GUIContent clearLabel = new GUIContent("Reset", "Reset the Score.");

    private GUIContent collapseLabel = new GUIContent("Debug", "Test the Speakers.");
    private float scale = 1f;

    public void Update()
    {
        if (!show) return;
    }

    public void ShowHide()
    {
        show = !show;
        G.SetBlockClicks(5, show && !targeted);
    }

    public void Hide()
    {
        show = false;
        G.SetBlockClicks(5, false);
    }

    public void Show()
    {
        show = true;
    }

    public bool GetTarget()
    {
        return targeted;
    }

    private GUIStyle defaultLabelStyle;
    private GUIStyle buttonStyle;
    private GUIStyle windowStyle;
    int defaultTextSize;

    int icon_width, font_size;
    private void Awake()
    {
        Debug.Log("SideBar6::Awake");

        // At 1280 wide, scale is 1.28, icon_width is 56320 / 1000 = 56 and font_size is (int)25.6
        // = 25.
        int w = Screen.width; scale = w / 1000.0f;

        icon_width = 44 * w / 1000;
        font_size = (int)(20 * scale);

        // At 1280x720 the window starts at (8, 81.92), is 256 * 1.28 = 327.68 wide and 720 - 81.92
        // - 12 = 626.08 tall.
        windowRect = new Rect(margin, margin + icon_width + 14 * scale, 256 * scale, Screen.height - (margin + icon_width + 14 * scale) - 32 + 20);
    }

    void OnGUI()
    {
        if (!show)
            return;

        // Init
        if (buttonStyle == null)
        {
            // Styles are created lazily on the first shown pass because GUI.skin and named styles
            // are usable only inside OnGUI.
            buttonStyle = new GUIStyle("Button");
            buttonStyle.fontSize = (int)(20 * scale);
        }
        if (windowStyle == null)
        {
            windowStyle = new GUIStyle("Window");
            // The top padding of font size plus 4 starts the contents below the scaled title text.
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

        windowRect = GUILayout.Window(0987653, windowRect, SideBarWindow, "Core 2 Options", windowStyle);
    }

    void SideBarWindow(int windowID)
    {
        /**** Pin/Target*/
        Color c = GUI.color; if (targeted) GUI.color = Color.grey; else GUI.color = Color.red;
        // Pinning toggles targeted, and slot 5 is click-blocked only while shown and unpinned.
        if (GUI.Button(new Rect(windowRect.width - 33, 5, 28, 24), icon)) { Debug.Log("target"); targeted = !targeted; G.SetBlockClicks(5, show && !targeted); }
        GUI.color = c;

        Color defaultColor = GUI.color;

        GUILayout.BeginHorizontal();
        // This spacer moves the rows below the pin button.
        GUILayout.Label("", defaultLabelStyle, GUILayout.Height(14));
        GUILayout.EndHorizontal();

        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        // This window is fixed to band list 1. Reset reuses n from this pass.
        int si = 1; int n = G.bands[si].Count;

        for (int i = 0; i < n; i++)
        {
            Block block = G.bands[si][i];
            GUILayout.BeginHorizontal();
            GUILayout.Label(block.GetName(), defaultLabelStyle);

            if (G.GetDebug()) GUILayout.Label(block.GetOdds().ToString(), defaultLabelStyle);

            // A soloed row can't stay muted: each pass clears mute, enables its answer button and
            // recomputes the EQ odds. Yellow marks only the S button.
            if (block.GetSolo()) { GUI.color = Color.yellow; block.SetMute(false); BH.MuteBand(i, true); G.UpdateCurrentEQOdds(); }
            if (GUILayout.Button("S", buttonStyle, GUILayout.Width(36 * scale), GUILayout.Height(36 * scale)))
            {
                Debug.Log("Swd");
                if (G.GetQuizzing()) R.Beep(5); block.ToggleSolo();
                
                // A new solo passes the row index to G.ClearEQSolos and to R.SetWiseEQ. Turning
                // solo off makes R restore.
                if (block.GetSolo()) { G.ClearEQSolos(i); R.SetWiseEQ(i,true); } else R.Restore();
            }
            GUI.color = defaultColor;

            if (block.GetMute()) GUI.color = Color.red;
            if (GUILayout.Button("M", buttonStyle, GUILayout.Width(36 * scale), GUILayout.Height(36 * scale)))
            {
                Debug.Log("M");
                if (G.GetQuizzing()) R.Beep(5); block.ToggleMute(); G.UpdateCurrentEQOdds();
                // Because the flag is the inverse of mute, muting passes false and unmuting passes
                // true.
                BH.MuteBand(i, !block.GetMute());
            }
            GUI.color = defaultColor;

            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView();

        GUI.contentColor = Color.white;

        GUILayout.BeginHorizontal();

        if (GUILayout.Button(clearLabel, buttonStyle, GUILayout.Height(40 * scale)))
        {
            {
                for (int i = 0; i < n; i++)
                {
                    // Solo and mute flags, odds and the answer buttons are reset; R then plays
                    // the drawn question again.
                    Block block = G.bands[si][i]; block.SetSolo(false); block.SetMute(false); G.UpdateCurrentEQOdds();
                    BH.MuteBand(i, true);
                }
                R.Restore();
            }
        }

        // A 4-pixel gap follows Reset in its row.
        GUILayout.Space(4);

        GUILayout.EndHorizontal();

        GUI.color = Color.clear;

        // This transparent button is drawn after every other control, so only clicks on empty
        // space below the 40-pixel strip reach it and hide the window.
        if (GUI.Button(new Rect(0, 40, 2048, 2048), ""))
        {
            Hide();
        }

        // The window drags only by its top 40 pixels; the 10000 width covers any width.
        GUI.DragWindow(titleBarRect);
    }

    #endregion Effect
}
