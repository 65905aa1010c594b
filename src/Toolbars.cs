/*
 * Finds the side bars on its GameObject in Awake and provides HideAllSideBars, which each toolbar
 * button calls before toggling its own bar. The index names the caller: 1 to 8 for SideBar1 to
 * SideBar8, 99 for SideBar99 and 0 for the quiz canvas. SideBar1 to SideBar8 stay open while their
 * GetTarget() is true. SideBar99 and the quiz canvas have no such check and close whenever another
 * index is passed.
 */
using UnityEngine;

/// <summary>
/// Toolbars.cs
/// Holds the side bars of the screen and hides all but the selected one.
/// </summary>

public class Toolbars : MonoBehaviour
{
   
    public SideBar1 sideBar1 { get; private set; }
    public SideBar2 sideBar2 { get; private set; }
    public SideBar3 sideBar3 { get; private set; }
    public SideBar4 sideBar4 { get; private set; }
    public SideBar5 sideBar5 { get; private set; }

    public SideBar6 sideBar6 { get; private set; }

    public SideBar7 sideBar7 { get; private set; }
    public SideBar8 sideBar8 { get; private set; }

    public SideBar99 sideBar99 { get; private set; }

    public ToolbarQuiz sideBarQ { get; private set; }

    void Awake()
    {
        Debug.Log("Toolbars::Awake");

        // All ten components must be on this same GameObject, because HideAllSideBars calls each
        // of them without checks.
        sideBar1 = GetComponent<SideBar1>();
        sideBar2 = GetComponent<SideBar2>();
        sideBar3 = GetComponent<SideBar3>();
        sideBar4 = GetComponent<SideBar4>();
        sideBar5 = GetComponent<SideBar5>();
        sideBar6 = GetComponent<SideBar6>();
        sideBar7 = GetComponent<SideBar7>();
        sideBar8 = GetComponent<SideBar8>();
        sideBar99 = GetComponent<SideBar99>();
        sideBarQ = GetComponent<ToolbarQuiz>();
    }

    /// <summary>
    /// Leaves the caller's own bar alone so its toggle can follow. For example, index 3 hides
    /// SideBar1, 2 and 4 to 8 unless targeted, and always hides SideBar99 and the quiz canvas.
    /// </summary>
    public void HideAllSideBars(int index)
    {


        if ((index != 1)&&(!sideBar1.GetTarget()))
        {
            sideBar1.Hide();
        }
        if ((index != 2) && (!sideBar2.GetTarget()))
        {
            sideBar2.Hide();
        }
        if ((index != 3) && (!sideBar3.GetTarget()))
        {
            sideBar3.Hide();
        }
        if ((index != 4) && (!sideBar4.GetTarget()))
        {
            sideBar4.Hide();
        }
        if ((index != 5) && (!sideBar5.GetTarget()))
        {
            sideBar5.Hide();
        }

        if ((index != 6) && (!sideBar6.GetTarget()))
        {
            sideBar6.Hide();
        }

        if ((index != 7) && (!sideBar7.GetTarget()))
        {
            sideBar7.Hide();
        }

        if ((index != 8) && (!sideBar8.GetTarget()))
        {
            sideBar8.Hide();
        }

        // No target check here: SideBar99 has no targeted flag.
        if (index != 99)
        {
            sideBar99.Hide();
        }

        // Index 0 is the quiz button's own call, so the canvas is left for ToolbarQuiz to toggle.
        if (index != 0)
        {
            sideBarQ.Hide();
        }
    }
    
}
