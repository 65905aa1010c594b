/*
 * Draws the first square icon button in the top toolbar row; pressing it closes the other
 * non-targeted side bars through Toolbars and then toggles SideBar1.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class Toolbar1 : MonoBehaviour
{

    public Texture buttonImage;

    private Toolbars toolbars;

    void Awake()
    {
        Debug.Log("Toolbar1::Awake");

        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }


    void OnGUI()
    {
        var ww = Screen.width;
        // Integer maths: at width 1000, bar is 48 and m is 10, so slots step 60 pixels and this
        // one sits at x = 8.
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        using (new GUILayout.AreaScope(new Rect(8, 8, bar, bar)))
        {
           
            if (GUILayout.Button(buttonImage, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                toolbars.HideAllSideBars(1);
                toolbars.sideBar1.ShowHide();                
            }
        }
    }
}
