/*
 * Wraps a control's current size in a FixedSizeLayout, marked FixedSize for the fixed variant and
 * Fill for the dynamic one.
 */
using DevUI.Controls;
using System.Windows.Forms;

namespace DevUI.Controls
{
    public static class ControlLayoutExtensions
    {
        public static IPanelSizeLayout AsFixedSizeLayout(this Control self) => new FixedSizeLayout(self);
        public static IPanelSizeLayout AsDynamicLayout(this Control self) => new FixedSizeLayout(self) { PanSizeType = PanelSizeType.Fill};
    }
}
