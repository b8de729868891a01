/*
 * Lets a panel take an IDisposable whose disposal is tied to that panel.
 */
using System;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    public interface IPanel
    {
        void DisposeWithPanel(IDisposable disposable);
    }
}
