/*
 * Draws the second toolbar button, one slot (6*m) right of Toolbar1; pressing it closes the other
 * non-targeted side bars and then toggles SideBar2.
 */
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class Toolbar2 : MonoBehaviour
{
    
    public Texture buttonImage;

    private Toolbars toolbars;

    void Awake()
    {
        Debug.Log("Toolbar2::Awake");

        // Toolbars must be on the same GameObject.
        toolbars = GetComponent<Toolbars>();
    }


    void OnGUI()
    {
        var ww = Screen.width;
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // At width 1000, m is 10, so x = 68 and the button is 48 pixels square.
        using (new GUILayout.AreaScope(new Rect(6 * m+8, 8, bar, bar)))
        {
          
            if (GUILayout.Button(buttonImage,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                toolbars.HideAllSideBars(2);
                toolbars.sideBar2.ShowHide();
            }
        }
    }

}
