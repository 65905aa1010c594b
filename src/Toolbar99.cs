/*
 * Draws a toolbar button at the top-right corner; pressing it closes the other non-targeted side
 * bars and then toggles SideBar99, the About window.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class Toolbar99 : MonoBehaviour
{
    
    public Texture buttonImage;

    private Toolbars toolbars;

    void Awake()
    {
        Debug.Log("Toolbar99::Awake");
        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }


    void OnGUI()
    {
        var ww = Screen.width;
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // Right-aligned with a gap of m: at width 1000, x = 1000 - (48 + 10) = 942.
        using (new GUILayout.AreaScope(new Rect(ww-(bar + m), 8, bar, bar)))
        {

            if (GUILayout.Button(buttonImage,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                toolbars.HideAllSideBars(99);
                toolbars.sideBar99.ShowHide();
            }
        }
    }
}
