/*
 * Adapts ToolStrip items, which are not Controls, to the same control interfaces. Each behaviour
 * gets the item and a container Control, and ToolStripBehaviourBase keeps caption, visibility and
 * enabled state in Property values and routes all UI work through its Invoker. The progress bar
 * behaviour shows itself on each update, switches between marquee and block styles, and hides
 * again on Finish or when an awaited completable completes.
 */
using DevUI.Controls;
using DevUI.Formating;
using System.Reactive.Disposables;
using System.Security.Policy;
using System.Windows.Forms;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Interfaces;

namespace DevUI.WinForms
{
    /// <summary>
    /// Extension methods that pair each strip item with the container control passed to its
    /// behaviour.
    /// </summary>
    public static class StripControlBehaviours
    {
        public static IButton AsInterface(this ToolStripButton button, Control container) => new ToolStripStatusButtonBehaviour(button, container);
        public static ILabel AsInterface(this ToolStripStatusLabel label, Control container) => new ToolStripStatusLabelBehaviour(label, container);
        public static IProgressBar AsInterface(this ToolStripProgressBar progressBar, Control container) => new ToolStripProgressBarBehaviour(progressBar, container);
    }

    public class ToolStripProgressBarBehaviour : ToolStripBehaviourBase, IProgressBar
    {
        public IObservable<int> ProgressChanged { get; }
        private readonly ToolStripProgressBar progressBar;
        private readonly Action<int> notifyProgress;

        public ToolStripProgressBarBehaviour(ToolStripProgressBar progressBar, Control control) : base(progressBar, control)
        {
            // Obsersables.Create returns the observable and, through the out parameter, the action
            // that pushes values to it; notifyProgress keeps that action for SetPosition.
            ProgressChanged = Obsersables.Create<int>(out var setPosition);
            this.progressBar = progressBar;
            notifyProgress = value => setPosition(value);


        }

        public void Finish()
        {
            // Finishing hides the bar rather than resetting it.
            Invoke(() =>
            {
                IsVisible = false;
            });
        }

        public void SetProgress(ICompletable completableProgress)
        {
            // The bar is made visible in marquee style at speed 30, and the completion callback is
            // registered inside the same marshaled action; completion calls Finish, which hides
            // it.
            Invoke(() =>
            {
                if (IsVisible == false)
                {
                    IsVisible = true;
                }

                if (progressBar.Style != ProgressBarStyle.Marquee)
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.MarqueeAnimationSpeed = 30;
                }

                completableProgress.OnCompleted(() =>
                {
                    Finish();

                });
            });
        }

        /// <summary>
        /// The maximum is End − Start and the value is Current − Start, so Current must lie within
        /// Start to End or setting Value throws.
        /// </summary>
        public void SetProgress(Progress progress)
        {
            SetPosition(progress.Current - progress.Start, progress.End - progress.Start);
        }

        /// <summary>
        /// Shows the step out of the total, e.g. 3 of 10.
        /// </summary>
        public void SetProgress(ProgressTotal progress) => SetPosition(progress.Value, progress.Total);

        /// <summary>
        /// There is no clamping here: current must lie between 0 and total, or setting Value
        /// throws. Maximum is set first so the new value is checked against the new maximum.
        /// </summary>
        public void SetPosition(int current, int total)
        {
            Invoke(() =>
            {
                if (IsVisible == false)
                {
                    IsVisible = true;
                }

                if (progressBar.Style != ProgressBarStyle.Blocks)
                {
                    progressBar.Style = ProgressBarStyle.Blocks;
                }

                progressBar.Maximum = total;
                progressBar.Value = current;
            });
            // Subscribers get the position as a percent of the total, e.g. 3 of 10 as 30.
            notifyProgress(total > 0 ? current * 100 / total : 0);
        }

        public void StartMaquee()
        {
            Invoke(() =>
            {
                if (progressBar.Style != ProgressBarStyle.Marquee)
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                }
            });
        }

        /// <summary>
        /// Resets to 0 of 100 in block style without changing visibility or notifying
        /// ProgressChanged.
        /// </summary>
        public void StopMarquee()
        {
            Invoke(() =>
            {
                if (progressBar.Style != ProgressBarStyle.Blocks)
                {
                    progressBar.Style = ProgressBarStyle.Blocks;
                }
                progressBar.Maximum = 100;
                progressBar.Value = 0;
            });
        }

    }

    /// <summary>
    /// Adds nothing to the base class beyond the IButton interface.
    /// </summary>
    public class ToolStripStatusButtonBehaviour : ToolStripBehaviourBase, IButton
    {
		public ToolStripStatusButtonBehaviour(ToolStripButton button, Control container) : base(button, container)
		{
		}
	}

    /// <summary>
    /// Adds nothing to the base class beyond the ILabel interface.
    /// </summary>
    public class ToolStripStatusLabelBehaviour : ToolStripBehaviourBase, ILabel
    {
		public ToolStripStatusLabelBehaviour(ToolStripStatusLabel label, Control container) : base(label, container)
        {

        }
	}
    public partial class ToolStripBehaviourBase : IControl, IOwner
    {
        protected readonly ToolStripItem control;

        /// <summary>
        /// The public Caption, IsVisible and IsEnabled properties read and write the values of
        /// these Property fields.
        /// </summary>
        private Property<FormatedString> _caption;
        private Property<bool> _isVisible;
        private Property<bool> _isEnabled;

        public bool AllowChanges { get; set; }

        public FormatedString Caption { get => _caption.Value; set => _caption.Value = value; }
        public bool IsVisible { get => _isVisible.Value; set => _isVisible.Value = value; }
        public bool IsEnabled { get => _isEnabled.Value; set => _isEnabled.Value = value; }

        public Action OnClickHandler { get; set; }
        public string EditorCaption { get; }

        /// <summary>
        /// The text is always set, while font colour and font are applied only when the formatting
        /// carries them; missing ones leave the item's current values.
        /// </summary>
        private void format(FormatedString value, ToolStripItem item)
        {
            item.Text = value;
            if (value.IsFormated)
            {
                if (value.Formating.FontColor.HasValue)
                    item.ForeColor = value.Formating.FontColor.Value;
                if (value.Formating.Font.HasValue)
                    item.Font = value.Formating.Font.Value;
            }
        }

        public void SetTooltip(Getter<string> tooltip)
        {
            Invoke(() =>
            {
            });
        }

        /// <summary>
        /// All UI work is handed to the _invoke Invoker, which decides how it reaches the UI
        /// thread.
        /// </summary>
        public void Invoke(Action invoke)
        {
            _invoke.Invoke(invoke);
        }

        public Invoker _invoke { get; }
    }
}
