/*
 * Lets a form constructor be shown as its own window, and adapts an existing control to the
 * panel-constructor interface.
 */
using System.Security.Policy;
using System.Windows.Forms;
using NorleRo.Attributes;
using System.Threading.Tasks;
using DevUI.Controls;
using DevUI.Controls.Forms;

namespace DevUI.Controls
{
    public static class IPanelContructorExtensions
    {
        /// <summary>
        /// Returns the task from Open, called on a new WindowForm built from this constructor.
        /// </summary>
        public static Task Show(this IFormConstructor self) => new WindowForm(self).Open();
    }

    public record PanelConstructor(Control Panel) : IPanelConstructor
    {
        /// <summary>
        /// Returns the same wrapped control on every call rather than building a new one.
        /// </summary>
        public Control BuildPanel() => Panel;

        public void OnHandleCreated(Control panel)
        {
        }
    }
}
