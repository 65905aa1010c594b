/*
 * Draws a draggable "Gain Options" window that lists the blocks of band 3 from the shared Global,
 * each row with a solo (S) and a mute (M) button, plus a Reset button at the bottom. ShowHide,
 * Show and Hide set visibility, and Toolbars drives them. While the window is shown and not
 * targeted, Global blocks clicks for slot 7. The targeted flag is toggled by the icon button in
 * the window's corner; it keeps Toolbars.HideAllSideBars from closing this window and releases the
 * click block. Solo and mute state lives on each Block, and button presses pass it on to
 * ButtonHandler, RandWeight and Global's EQ odds.
 */
using UnityEngine;

public class SideBar8 : MonoBehaviour
{
    Global G = Global.GetInstance();

    public RandWeight R;
    public ButtonHandler BH;

    private Vector2 scrollPosition;
    private bool show = false;
    /// <summary>
    /// When true, HideAllSideBars leaves this window open and clicks are not blocked while it
    /// shows; only the corner icon button changes it.
    /// </summary>
    private bool targeted = false;

    public Texture2D icon;

    /// <summary>
    /// Drag handle for GUI.DragWindow; the 10000 width makes the whole top 40 pixels of the window
    /// draggable at any window width.
    /// </summary>
    private Rect titleBarRect = new Rect(0, 0, 10000, 40);
    private Rect windowRect;

    private const int margin = 8;
    private const int mm = 60;

    private GUIContent collapseLabel = new GUIContent("Debug", "Test the Speakers.");
    private GUIContent clearLabel = new GUIContent("Reset", "Reset the Score.");

    private GUIStyle defaultLabelStyle;
    private GUIStyle buttonStyle; //Style for skin
    private GUIStyle windowStyle; //Style for skin

    private int defaultTextSize;

    private int icon_width;
    private int font_size;

    float scale = 1.0f;

    public ToolbarX toolbarX;

    public void Update()
    {
    }

    public void ShowHide()
    {
        show = !show;
        // Clicks are blocked only when the window has just become visible and is not targeted;
        // toggling it off passes false.
        G.SetBlockClicks(7, show && !targeted);
    }

    public void Hide()
    {
        show = false;
        G.SetBlockClicks(7, false);
    }

    public void Show()
    {
        // Sets visibility only and leaves the click block as it was, unlike ShowHide and Hide.
        show = true;
    }

    public bool GetTarget()
    {
        return targeted;
    }
    //////////////////////////////////////////
    //GUI stuff to create the control groups//
    //////////////////////////////////////////
    void Awake()
    {
        Debug.Log("SideBar8::Awake");

        var ww = Screen.width;

        // All sizes follow screen width: at 2000 pixels wide, scale is 2, icon_width is 88 and
        // font_size is 40.
        scale = ww / 1000f;

        icon_width = 44 * ww / 1000;
        font_size = (int)(20f * scale);
        // The window sits below the toolbar row and fills the rest of the height less 12; at
        // 2000x1000 it gets y = 8+88+28 = 124, width 512 and height 1000-124-12 = 864.
        windowRect = new Rect(8, 8+ icon_width + (14.0f * scale), 256 *scale, Screen.height - (8 + icon_width + (14.0f * scale)) - 32 + 20);
    }

    private void OnGUI()
    {
        if (!show) { return; }

        //// Create a GUIStyle based on the standard button style
        if (buttonStyle == null)
        {
            // Styles are built on the first visible OnGUI, because GUI.skin and named styles can
            // only be used inside OnGUI; later frames reuse them.
            buttonStyle = new GUIStyle("Button");
            buttonStyle.fontSize = (int)(20f * scale);
        }
        if (windowStyle == null)
        {
            windowStyle = new GUIStyle("Window");
            windowStyle.fontSize = (int)(20f * scale);
            // Leave room for the titlebar.
            windowStyle.padding.top = font_size + 4;
        }

        //// Create a GUIStyle based on the standard label style        
        if (defaultLabelStyle == null)
        {
            defaultLabelStyle = new GUIStyle(GUI.skin.label);
            defaultTextSize = GUI.skin.label.fontSize;
            defaultLabelStyle.fontSize = font_size;
            defaultLabelStyle.padding.top = 9;
            defaultLabelStyle.padding.left = 4;
            defaultLabelStyle.margin.left = font_size - 8;
        }

        // The returned rect is stored so a drag carries over to the next frame; the ID must differ
        // from other windows' IDs, and SideBar99 uses 876543.
        windowRect = GUILayout.Window(987651, windowRect, SideBarWindow, "Gain Options", windowStyle);
    }

    private void SideBarWindow(int windowID)
    {
        // For the target button.
        var old_color = GUI.color;
        // The icon is tinted grey while targeted and red otherwise; the earlier colour is put back
        // right after the button.
        if (targeted)
        {
            GUI.color = Color.grey;
        }
        else
        {
            GUI.color = Color.red;
        }

        // Placed by absolute position 33 pixels in from the window's right edge, outside the
        // layout, so it sits in the title bar.
        if (GUI.Button(new Rect(windowRect.width - 33, 5, 28, 24), icon))
        {            
            Debug.Log("target");
            targeted = !targeted;
            G.SetBlockClicks(7, show && !targeted);
        }

        GUI.color = old_color;

        var defaultColor = GUI.color;

        GUILayout.BeginHorizontal();

        GUILayout.Label("", defaultLabelStyle,GUILayout.Height(14));

        GUILayout.EndHorizontal();


        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        // Only band 3 of G.bands is listed; the braces below just scope the loop.
        int i = 3;
    {
        int bs = G.bands[i].Count;
        for (int n = 0; n < bs; n++)
        {
            Block B = G.bands[i][n];

            GUILayout.BeginHorizontal();

            GUILayout.Label(B.GetName(), defaultLabelStyle);
            if (G.GetDebug())
            {
                GUILayout.Label(B.GetOdds().ToString(), defaultLabelStyle);
            }

            // This runs on every OnGUI pass while the block is soloed, not only on a click: it
            // tints S yellow, unmutes the block, passes true to BH.MuteBand and refreshes the EQ
            // odds.
            if (B.GetSolo())
            {
                GUI.color = Color.yellow;
                B.SetMute(false);
                BH.MuteBand(n, true);
                G.UpdateCurrentEQOdds();
            }
            if (GUILayout.Button("S", buttonStyle
            , GUILayout.Width(36.0f*scale), GUILayout.Height(36.0f * scale)
            ))
            {               
                Debug.Log("Swf");
                if (G.GetQuizzing()) { R.Beep(5); } // If the quiz is on, wrong button is -5dB.

                // A new solo clears the band's other solos through G.ClearEQSolos(n) and applies
                // R's EQ for band n; dropping the solo calls R.Restore instead.
                B.ToggleSolo();

                if (B.GetSolo())                    
                {
                  G.ClearEQSolos(n);
                    R.SetWiseEQ(n, true); 
                 }
                else
                {
                   R.Restore();
                }
            }
            GUI.color = defaultColor;

            // The M button is tinted red while the block is muted.
            if (B.GetMute()) 
            { GUI.color = Color.red; }

            if (GUILayout.Button("M", buttonStyle
            , GUILayout.Width(36.0f * scale), GUILayout.Height(36.0f * scale)
            )
            )
            {
                Debug.Log("M");
                if (G.GetQuizzing()) { R.Beep(5); } // If the quiz is on, wrong button is -5dB.

                B.ToggleMute();
                G.UpdateCurrentEQOdds();
                // MuteBand takes the unmuted state: after muting, GetMute() is true, so false is
                // passed, matching Reset, which passes true after unmuting.
                BH.MuteBand(n, !B.GetMute());      
            }

            GUI.color = defaultColor;

            GUILayout.EndHorizontal();
        }
    }
    GUILayout.EndScrollView();
    // Reset clears the flags, odds and answer buttons, and R plays the drawn question again.
    GUI.contentColor = Color.white;

        // Reset button: clears solos and mutes
        GUILayout.BeginHorizontal();


        // For each block in band 3, Reset clears solo and mute, passes true to MuteBand and
        // refreshes the odds, then calls R.Restore once after the loop.
        if (GUILayout.Button(clearLabel, buttonStyle
            , GUILayout.Height(40.0f*scale)
            ))
        {
            int sa = 3;
            {
                int bs = G.bands[sa].Count;
                for (int n = 0; n < bs; n++)
                {
                    Block B = G.bands[sa][n];
                    B.SetSolo(false);
                    B.SetMute(false);
                    BH.MuteBand(n, true);
                    G.UpdateCurrentEQOdds();
                }
                R.Restore();
            }
        }

        GUILayout.Space(4);

        GUILayout.EndHorizontal();

        
        // An invisible button covers everything below the 40-pixel title bar and hides the window
        // when clicked; it is drawn last, so controls drawn earlier take their own clicks first.
        GUI.color = Color.clear;
        if (GUI.Button(new Rect(0, 40, 2048, 2048),""))
        {
            Hide();
        }

        // Only the top 40 pixels act as a drag handle.
        GUI.DragWindow(titleBarRect);
    }
}
