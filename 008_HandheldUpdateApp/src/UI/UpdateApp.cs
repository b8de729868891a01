/*
 * A WebApp whose initialization runs the standard application configuration.
 */
using FrontEnd.Razor.WinForms;

namespace HandheldUpdateApp.UI;

public class UpdateApp : WebApp
{
    protected override void initialize()
    {
        ApplicationConfiguration.Initialize();
    }
}
