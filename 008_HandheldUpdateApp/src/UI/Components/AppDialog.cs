/*
 * Dialog component that forwards its content to the shared DialogBox held in Instance, which
 * Layout fills by capturing the DialogBox it renders.
 */
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HandheldUpdateApp.UI.Components;

public class AppDialog : DialogBox
{
    internal static DialogBox Instance { get;  set; } = null;

    protected override DialogBox Container => Instance;

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        
        // It shows only on first render, and only when Key is non-empty and Instance is already
        // set; later renders never show it again.
        if (firstRender && Instance != null)
        {
            if(Key != "")
                Instance.Show(ChildContent, OnResult, Key);
        }
    }
}
