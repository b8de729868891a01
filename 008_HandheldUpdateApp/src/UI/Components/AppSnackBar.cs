using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using static HandheldUpdateApp.Domain.AppHandles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace HandheldUpdateApp.UI.Components;

public class AppSnackBar : Snackbar
{
    internal static Snackbar Instance { get; set; } = null;

    protected override ISnackbar Container => Instance;

    [Parameter]
    public bool HideOnContextSwitch { get; set; } = true;

    [Parameter]
    public string Key { get; set; } = "";

    /// <summary>
    /// Shared by all instances. It remembers the last shown key, so a new snackbar with the same
    /// key is not shown again.
    /// </summary>
    private static string lastKey = string.Empty;

    public static void Hide()
    {
        if (Visible)
        {
            Instance?.Hide();
        }
    }

    public static bool Visible => Instance != null && Instance.isShown;
    
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        if (firstRender)
        {
            // if no key involved, show it. no questions.
            // if OLD key != new key, then set: oldkey=newkey, and show.
            // otherwise, if oldkey == newkey, then dont show.

            if ((Key == "") || (Key != lastKey))
            {
                lastKey = Key;

                Show(ChildContent);
            }
        }
    }

    /// <summary>
    /// lastKey is cleared only when this instance holds it, so the same key can show again after
    /// the page changes.
    /// </summary>
    public override void Dispose()
    {
        // if page contents switch, remove the snackbar.
        if(lastKey == Key)
            lastKey = "";

        // With HideOnContextSwitch off, the shared snackbar stays visible after this component
        // goes away.
        if (HideOnContextSwitch)
        {
            if (Visible)
            {
                Hide();
            }
        }
        
        base.Dispose();
    }
}
