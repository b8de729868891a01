/*
 * Sums the heights or widths of the given controls, giving zero when none are passed.
 */
using DevUI.Controls;

namespace DevUI.GUI_Elements {
    public static class ControlSizeCalculator {
        public static int MessureHeight(params Control[] controls) => controls.Select(c => c.Size.Height).Sum();
        public static int MessureWidth(params Control[] controls) => controls.Select(c => c.Size.Width).Sum();
    }
}
