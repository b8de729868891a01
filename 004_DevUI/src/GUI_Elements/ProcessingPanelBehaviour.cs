/*
 * Drives a processing indicator made of a progress bar inside a panel. The bar starts in marquee
 * mode as soon as the object is built. A status colour can replace the bar by tinting the panel
 * and hiding the bar, and ResetColor undoes this. Both colour methods are marshalled through an
 * invoker taken from the progress bar. The panel's visibility is switched through a ControlHider.
 */
using DevUI.Controls;
using DevUI.WinForms;

using System;
using System.Drawing;

using NorleRo.Threading;

using Invoker_Invoker = NorleRo.Threading.Invoker;

using Invoker_InvokeExtensions = DevUI.Controls.InvokeExtensions;

using System.Windows.Forms;

namespace DevUI.GUI_Elements {
    public class ProcessingPanelBehaviour : IProcessingPanel {
        private readonly ProgressBar progressBar;
        private readonly Panel barPanel;

        private Invoker_Invoker Invoke;
        private ControlHider hider;
        private Color startColor;

        public ProcessingPanelBehaviour(ProgressBar progressBar, Panel barPanel)
        {
            this.hider = new ControlHider(barPanel);
            // Captured before any SetColor call so that ResetColor can restore the panel's
            // original background.
            this.startColor = barPanel.BackColor;
            this.progressBar = progressBar;
            this.barPanel = barPanel;
            this.BarProgress = ControlBehaviourFactory.AsInterface(progressBar);
            this.BarProgress.StartMaquee();
            this.Invoke = Invoker_InvokeExtensions.GetInvoker(progressBar);
        }

        public IProgressBar BarProgress { get; }

        public void SetColor(Color color) => this.Invoke.Invoke(() =>
        {
            this.barPanel.BackColor = color;
            this.progressBar.Visible = false;
        });

        public void ResetColor() => this.Invoke.Invoke(() =>
        {
            this.barPanel.BackColor = this.startColor;
            this.progressBar.Visible = true;
        });

        /// <summary>
        /// Unlike the colour methods, this call is not passed through the invoker.
        /// </summary>
        public void IsVisible(Boolean isVisible)
        {
            if (isVisible)
                this.hider.Show();
            else this.hider.Hide();
        }
    }
}
