/*
 * Wraps a control together with a minimum size and size that default to the control's own; any
 * Control converts to it implicitly.
 */
using System.Drawing;
using System.Xml.XPath;
using DevUI.Extensions;
using DevUI.GUI_Elements.TreeView;

namespace DevUI.Controls;

public sealed record ConstructedPanel(Control Panel)
{
    public Size MinimumSize { get; init; } = Panel.MinimumSize;
    public Size Size { get; init; } = Panel.Size;
    public static implicit operator ConstructedPanel(Control panel) => new(panel);
}
