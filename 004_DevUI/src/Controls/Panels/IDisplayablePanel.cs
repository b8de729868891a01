/*
 * Sized, event-handling panel that shows an IDisplayable through DisplayData and takes later
 * changes to an entry through UpdateDisplayable.
 */
using DevUI.Controls.Panels;
using NorleRo.Attributes;
using NorleRo.EventTypes;

namespace DevUI.Controls.Panels
{

    public interface IDisplayablePanel : IPanelSizeLayout, IEventHandler
    {
        void DisplayData(IDisplayable data);
        void UpdateDisplayable(IDisplayable entry);
    }
}
