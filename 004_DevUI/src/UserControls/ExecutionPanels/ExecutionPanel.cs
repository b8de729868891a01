/*
 * Builds one step row as a user control, with an image area, a title, an info line, an action
 * button and a marquee progress bar. The button and both labels are exposed through interfaces.
 * The button and the progress bar are shown and hidden through separate control hiders, and each
 * toggle is run on the UI thread with Invoke. The progress bar starts hidden.
 */
using DevUI.WinForms;
using System.Security.AccessControl;
using NorleRo.Interfaces;

namespace DevUI.UserControls.ExecutionPanels
{
    public partial class ExecutionPanel : System.Windows.Forms.UserControl, IExecutionPanel
    {
        private ControlHider buttonHider;
        private ControlHider progressHider;


        public ExecutionPanel()
        {
            InitializeComponent();
            // The hiders are given the containing panels rather than the button and the bar
            // themselves.
            buttonHider = new (pan_Button);
            progressHider = new(pan_ProgressBar);
            ActionButton = ControlBehaviourFactory.AsInterface(btn_Action);
            Title = ControlBehaviourFactory.AsInterface(lab_Title);
            Info = ControlBehaviourFactory.AsInterface(lab_Info);
            // Marquee style animates continuously without a percentage, so the bar only signals
            // activity. It stays hidden until ProgresBarVisible(true) is called.
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            progressHider.Hide();
        }

        public IButton ActionButton { get; }
        public ILabel Title { get; }
        public ILabel Info { get; }

        
        /// <summary>
        /// IExecutionPanel - Interface Implementation
        /// </summary>
        public void ActionButtonVisible(bool isVisible)
        {
            // Invoke blocks the caller until the UI thread has run the lambda, and it requires the
            // control's window handle to exist.
            Invoke(() =>
            {
                if (isVisible)
                {
                    buttonHider.Show();
                    return;
                }
                buttonHider.Hide();
            });
        }

        public void ProgresBarVisible(bool isVisible)
        {
            Invoke(()=> {
                if (isVisible)
                {
                    progressHider.Show();
                    return;
                }
                progressHider.Hide();
            });
        }
    }
}
