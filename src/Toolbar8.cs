/*
 * Draws the eighth toolbar button, seven slots right of Toolbar1; pressing it closes the other
 * non-targeted side bars and then toggles SideBar8, the gain options window.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class Toolbar8 : MonoBehaviour
{
    
    public Texture buttonImage;

    private Toolbars toolbars;

    void Awake()
    {
        Debug.Log("Toolbar8::Awake");
        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }


    void OnGUI()
    {
         var ww = Screen.width;
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // This is slot 8, at 42*m+8; ToolbarX draws in the next slot when shown.
        using (new GUILayout.AreaScope(new Rect(42 * m+8, 8, bar, bar)))
        {
            if (GUILayout.Button(buttonImage,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                // Others are hidden first, so SideBar8's own toggle sets the click block last; at
                // width 1000 this button sits at x = 428.
                toolbars.HideAllSideBars(8);
                toolbars.sideBar8.ShowHide();
            }
        }
    }
}
