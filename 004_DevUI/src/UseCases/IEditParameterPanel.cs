/*
 * Parameter edit panel parts: a search box, add and editor buttons, an info label and a flow
 * panel.
 */
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;
using NorleRo.Classes;

namespace DevUI.UseCases;

public interface IEditParameterPanel
{
    ITextBox Search { get; }
    IButton Add { get; }
    IButton OpenEditor { get; }
    ILabel InfoMessage { get; }
    IFlowPanel FlowPanel { get; }
}
