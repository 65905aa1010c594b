/*
 * Toggles a quiz canvas from a button in the bottom-left corner, and keeps click block slot 9 in
 * Global equal to the canvas's visibility. Opening it calls HideAllSideBars(0), which matches none
 * of the side bars, so all non-targeted side bars close and the canvas stays as it is. The canvas
 * closes again through the bg button, through Hide (called by Toolbars when another bar opens) or
 * through a second press, and each of these releases slot 9.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class ToolbarQuiz : MonoBehaviour
{

    public Texture buttonImage;

    private Toolbars toolbars;

    public Canvas canvas;
    public UnityEngine.UI.Button bg;

    void Awake()
    {
        Debug.Log("ToolbarQuiz::Awake");
        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }

    void Start()
    {
        // pick up the button event callback        
        bg.onClick.AddListener(() => Click(bg));       
    }

    /// <summary>
    /// Listener for the bg button: closing the canvas this way also releases slot 9.
    /// </summary>
    void Click(UnityEngine.UI.Button b)
    {
        Debug.Log("Click");
        canvas.enabled = false;
        Global.GetInstance().SetBlockClicks(9, false);
    }

    // hides Q sidebar
    public void Hide()
    {      
            canvas.enabled = false;
            Global.GetInstance().SetBlockClicks(9, false);        
    }

    void OnGUI()
    {
        var ww = Screen.width;
        var hh = Screen.height;
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // Bottom-aligned: at 1000x800 the button is 48 pixels square at x = 8, y = 800 - 8 - 48 =
        // 744.
        using (new GUILayout.AreaScope(new Rect(8, (hh - 8) - (bar), bar, bar)))
        {

            if (GUILayout.Button(buttonImage,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                toolbars.HideAllSideBars(0);                
                canvas.enabled = !canvas.enabled;
                // The click block follows the canvas's new state, on when it opens and off when it
                // closes.
                Global.GetInstance().SetBlockClicks(9, canvas.enabled);
            }
        }
    }
}
