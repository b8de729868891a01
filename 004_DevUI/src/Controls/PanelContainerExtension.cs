using System.Windows.Forms;
using NorleRo.Linq;

namespace DevUI.Controls
{
    public static class PanelContainerExtension
    {
        /// <summary>
        /// Adds each given control in order through AddControl and returns the container for
        /// chaining; with no arguments, nothing is added.
        /// </summary>
        public static TControl setControl<TControl>(this TControl self,params Control[] controls) where TControl : Control, IPanelContainer
        {
            controls.ForEach(c => self.AddControl(c));
            return self;
        }
    }
}
