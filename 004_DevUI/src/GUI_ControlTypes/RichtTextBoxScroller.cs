/*
 * Scrolls a RichTextBox to its end. It sends the Win32 WM_VSCROLL message with SB_BOTTOM straight
 * to the control's window handle through user32 SendMessage. The handle is captured once, in the
 * constructor.
 */
using DevUI.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DevUI.GUI_ControlTypes;

class RichtTextBoxScroller
{
    const int _WM_VSCROLL = 0x0115;
    const int _SB_BOTTOM = 7;
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr LParam);

    IntPtr handle;
    public RichtTextBoxScroller(RichTextBox rtb)
    {
        handle = rtb.Handle;
    }
    public void ScrollToBottom()
    {
        SendMessage(handle, _WM_VSCROLL, new IntPtr(_SB_BOTTOM), new IntPtr(0));
    }
}
