/*
 * Sums the heights or the widths of the given controls, as when stacking them; with no controls
 * the result is 0.
 */
using System.Linq;
using System.Windows.Forms;

namespace DevUI.WinForms
{
    public static class ControlSizeCalculator
    {
        public static int MessureHeight(params Control[] controls)
        {
            return controls.Select(c => c.Size.Height).Sum();
        }

        public static int MessureWidth(params Control[] controls)
        {
            return controls.Select(c => c.Size.Width).Sum();
        }
    }
}
