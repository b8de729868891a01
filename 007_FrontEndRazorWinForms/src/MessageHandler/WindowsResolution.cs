/*
 * Reports the display scaling of the current foreground window as a percentage. Each call sets the
 * process to per-monitor v2 DPI awareness, reads that window's DPI through user32, and divides it
 * by the 96 DPI baseline.
 */
using System.Runtime.InteropServices;

namespace FrontEnd.Razor.WinForms.MessageHandler;

public sealed class WindowsResolution
{
    [DllImport("user32.dll")]
    private static extern IntPtr GetForegroundWindow();
    
    [DllImport("user32.dll")]
    private static extern uint GetDpiForWindow(IntPtr hwnd);

    private static class DPI_AWARENESS_CONTEXT
    {
        public static readonly IntPtr DPI_AWARENESS_CONTEXT_UNAWARE = new IntPtr(-1),
            DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = new IntPtr(-2),
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = new IntPtr(-3),
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = new IntPtr(-4);
    }
    
    [DllImport("user32.dll")]
    private static extern bool SetProcessDpiAwarenessContext(IntPtr dpiContext);

    
    public static float GetScalingFactor()
    {  
        SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
        var hwnd = GetForegroundWindow();
        var dpi = GetDpiForWindow(hwnd);
        // For example, 144 DPI gives 144 / 96 × 100 = 150, and 96 DPI gives 100.
        return (float)dpi / 96f * 100;
    }
}
