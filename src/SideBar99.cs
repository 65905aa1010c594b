/*
 * Draws a draggable "About" window near the top-right corner that shows a site address and
 * G.GetVersion(), with a button that opens the site in the browser. ShowHide, Show and Hide set
 * visibility; ShowHide blocks clicks under slot 8 in Global while the window is shown, and Hide
 * releases them. It has no targeted flag, so Toolbars.HideAllSideBars hides it on every call
 * unless index 99 is passed. Styles are built on the first visible OnGUI pass and reused after
 * that.
 */
using UnityEngine;

public class SideBar99 : MonoBehaviour
{
    Global G = Global.GetInstance();

    public RandWeight R;
    public ButtonHandler BH;

    private Vector2 scrollPosition;
    private bool show = false;

    private Rect titleBarRect = new Rect(0, 0, 10000, 40);
    private Rect windowRect;

    private const int margin = 8;
    private const int mm = 60;

    private int right;
    private GUIContent clearLabel = new GUIContent("Go to our web site ...", "Visit the Site.");

    private GUIStyle defaultLabelStyle;
    private GUIStyle buttonStyle; //Style for skin
    private GUIStyle windowStyle; //Style for skin

    private int defaultTextSize;

    private int font_size;
    private int icon_width;
    float scale = 1.0f;

    public void Update()
    {
    }

    public void ShowHide()
    {
        show = !show;

        // The click block follows the new visibility: set when shown, released when hidden.
        G.SetBlockClicks(8, show);
    }

    public void Hide()
    {
        show = false;
        G.SetBlockClicks(8, false);
    }

    public void Show()
    {
        show = true;
    }
    //////////////////////////////////////////
    //GUI stuff to create the control groups//
    //////////////////////////////////////////
    void Awake()
    {
        Debug.Log("SideBar99::Awake");

        var ww = Screen.width;
        scale = ww / 1000f;

        icon_width = 44 * ww / 1000;

        font_size = (int)(20f * scale);
        // Right-aligned 8 pixels from the screen edge: at width 1000, scale is 1 and icon_width
        // 44, giving x = 608, y = 66, width 384 and height 132+30+20 = 182.
        windowRect = new Rect(ww - 8 - (384 * scale), 8 + icon_width + (14.0f * scale), 384* scale, icon_width * 3 +30*scale + 20);
    }

    private void OnGUI()
    {
        if (!show) { return; }


        //// Create a GUIStyle based on the standard button style
        if (buttonStyle == null)
        {
            buttonStyle = new GUIStyle("Button");
            buttonStyle.fontSize = font_size;
        }  
        if (windowStyle == null)
        {
            windowStyle = new GUIStyle("Window");
            windowStyle.fontSize = font_size;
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

        // The window ID must differ from SideBar8's 987651 so the two windows do not clash.
        windowRect = GUILayout.Window(876543, windowRect, SideBarWindow, "About", windowStyle);
    }

    private void SideBarWindow(int windowID)
    {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        GUILayout.BeginHorizontal();

        GUILayout.Label("", defaultLabelStyle, GUILayout.Height(14));

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        GUILayout.Label("toneapp.example/", defaultLabelStyle);

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        GUILayout.Label(G.GetVersion(), defaultLabelStyle);

        GUILayout.EndHorizontal();

        GUILayout.EndScrollView();
        GUI.contentColor = Color.white;

        GUILayout.BeginHorizontal();


        if (GUILayout.Button(clearLabel, buttonStyle
            , GUILayout.Height(44.0f * scale)
            ))
        {
            // Opens the address in the system's default handler through Application.OpenURL.
            Application.OpenURL("https://www.toneapp.example/");
        }

        GUILayout.EndHorizontal();

        GUI.color = Color.clear;
        // An invisible button over the area below the 40-pixel title bar hides the window when
        // clicked; it is drawn after the other controls, so they take their own clicks first.
        if (GUI.Button(new Rect(0, 40, 2048, 2048),""))
        {
            Hide();
        }

        GUI.DragWindow(titleBarRect);
    }
}
