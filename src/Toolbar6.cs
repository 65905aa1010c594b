/*
 * Draws the sixth toolbar button, five slots right of Toolbar1; pressing it closes the other
 * non-targeted side bars and then toggles SideBar6.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class Toolbar6 : MonoBehaviour
{

    public Texture buttonImage;

    private Toolbars toolbars;

    void Awake()
    {
        Debug.Log("Toolbar6::Awake");

        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }


    void OnGUI()
    {
        var ww = Screen.width;
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // At width 1000, m is 10, so x = 308 and the button is 48 pixels square.
        using (new GUILayout.AreaScope(new Rect(30 * m+8, 8, bar, bar)))
        {              
            if (GUILayout.Button(buttonImage,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                toolbars.HideAllSideBars(6);
                toolbars.sideBar6.ShowHide();
            }
        }
    }
}
