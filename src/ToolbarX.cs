using System;
using UnityEngine;

//http://www.unifycommunity.com/wiki/index.php?title=Toolbar

public class ToolbarX : MonoBehaviour
{
    public Texture tex;
    public Console console;

    /// <summary>
    /// While hidden, no button is drawn in its slot at 48*m+8, the one after Toolbar8's.
    /// </summary>
    private bool show=false;

    public void SetShow(bool b)
    {
        show = b;
        // Hiding this button also hides the console, but showing it does not open the console.
        if (!b)
        {
            console.SetShow(b);
        }
    }
    void OnGUI()
    {
        if (!show) { return; }
        var ww = Screen.width;
        // Sizes come from the same integer percentages as the toolbar buttons.
        var bar = 48 * ww / 1000;
        var m = 10 * ww / 1000;

        // This is the slot after Toolbar8's, at 48*m+8.
        using (new GUILayout.AreaScope(new Rect(48 * m + 8, 8, bar, bar)))
        {
            if (GUILayout.Button(tex,
                GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Height(bar)))
            {
                console.ShowHide();
            }
        }
    }
}
