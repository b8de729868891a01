/*
 * Adds a minimum size and an initial size to the layout mode from IPanelLayout.
 */
using System.Drawing;

namespace DevUI.Controls
{
    public interface IPanelSizeLayout : IPanelLayout
    {
        public Size MinimumSize { get; }
        public Size InitialSize { get; }
    }
}
