/*
 * Sets process-wide Windows Forms options before any window is created: visual styles, GDI text
 * rendering by default, and system-aware DPI scaling.
 */
using System.Windows.Forms;

namespace HandheldUpdateApp.UI;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        Application.SetHighDpiMode(HighDpiMode.SystemAware);
    }
}
