/*
 * Turns WM_DEVICECHANGE window messages into change notifications. Each notification is gated by a
 * Debouncer configured with a 250 ms throttle, so a burst of device messages does not notify once
 * per message.
 */
using System.Windows;

namespace FrontEnd.Razor.WinForms.MessageHandler;

using System.Windows.Forms;
using NorleRo.Threading;
using NorleRo.Reactive;

public class WindowsFormUSBChangeEvent : Changeable, ICanChange
{
    private const int WM_DEVICECHANGE = 0x0219;
    const int Arrived = 0x8000;
    const int Removed = 0x8000;
    
    
    private static readonly TimeSpan Throttle = TimeSpan.FromMilliseconds(250);
    Debouncer deviceChanges = new(){Throttle = Throttle};
    public void CheckMessage(Message m)
    {
        // Other message types are ignored, and device-change messages notify only when the
        // debouncer allows it.
        if (m.Msg == WM_DEVICECHANGE && deviceChanges.CanContinue())
            NotifyChanged();
    }
}
