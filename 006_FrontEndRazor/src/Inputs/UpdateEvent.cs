/*
 * Tells whether an input updates on the Enter key or on each key press.
 */
namespace FrontEnd.Razor.Inputs;

public enum UpdateEvent
{
    OnEnter,
    OnKeyPress
}
