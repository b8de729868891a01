/*
 * Lets any window that exposes its handle be dragged as if by its title bar. DragWindow releases
 * the mouse capture, then sends the window a non-client left-button-down on the caption, which
 * starts the system's window-move handling.
 */
using System.Runtime.InteropServices;

namespace FrontEnd.Razor.WinForms;
public interface IWindowsHandle
{
    IntPtr WindowHandle { get; }
}

public static class WindowsHandle
{
    //https://stackoverflow.com/questions/26578605/c-sharp-cs-moving-custom-title-bar
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, // handle to window
        int Msg, // message
        int wParam, // first message parameter
        int lParam // second message parameter
        );

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    const int WM_NCLBUTTONDOWN = 0xA1;
    const int HTCAPTION = 0x0002;

    public static void DragWindow(this IWindowsHandle self)
    {
        // Capture is released first so that the control currently holding the mouse does not keep
        // receiving its input during the move.
        ReleaseCapture();
        SendMessage(self.WindowHandle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
    }
}
