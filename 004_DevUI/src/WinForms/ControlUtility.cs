/*
 * Sets a fixed tooltip text by wrapping it in a getter for the getter-based SetTooltip.
 */
using DevUI.Extensions;
using NorleRo.Classes;

namespace DevUI.WinForms
{
    public static class ControlUtility
    {
        public static void SetTooltip(this IControl self, string tooltip) => self.SetTooltip(() => tooltip);
    }
}
