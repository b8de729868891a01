/*
 * Wraps a progress bar docked inside a colour panel as a user control. The bar is exposed through
 * an interface, colour changes go to a behaviour object, and the control shows or hides itself
 * through a control hider whose hide is delayed and can be cancelled.
 */
using DevUI.GUI_Elements;
using System;
using DevUI.WinForms;
using NorleRo.Threading;
using DevUI.Controls;
using System.Windows.Forms;

namespace DevUI.UserControls.ApplyMagnet
{
    public partial class ProcessingPanel : UserControl, IProcessingPanel, IInitFix
    {
        /// <summary>
        /// Holds the action that cancels the pending delayed hide; it starts as a no-op so the
        /// first call has nothing to cancel.
        /// </summary>
        private Action skipHide = () => { }; 
        private ProcessingPanelBehaviour behaviour;
        private ControlHider hider;

        public IProgressBar BarProgress { get; }

        public ProcessingPanel()
        {
            InitializeComponent();
            BarProgress = ControlBehaviourFactory.AsInterface(progressBar);
            hider = new(this);
            initFix();
        }

        /// <summary>
        /// Unlike the default constructor, this one leaves behaviour unset, so initFix must run
        /// before SetColor or ResetColor is called.
        /// </summary>
        public ProcessingPanel(bool a)
        {
            InitializeComponent();
            BarProgress = ControlBehaviourFactory.AsInterface(progressBar);
            hider = new(this);
        }

        public void initFix()
        {
            BarProgress.StopMarquee();
            behaviour = new(progressBar, pan_Color);
        }

        #region Interface & Event Implemintation

        public void IsVisible(bool isVisible)
        {
            if (isVisible)
            {
                skipHide.Invoke();
                hider.Show();
                return;
            }
            // Cancelling first keeps only the latest 200 ms hide timer, and a show that arrives
            // within those 200 ms cancels the pending hide.
            skipHide.Invoke();
            skipHide = Timers.AbortableDelay(TimeSpan.FromMilliseconds(200), hider.Hide);
        }

        
        public void ResetColor()
            => behaviour.ResetColor();

        public void SetColor(System.Drawing.Color color)
            => behaviour.SetColor(color);
        #endregion
    }
}
