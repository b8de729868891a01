/*
 * Drives an execution panel's title, info text, progress bar and action-button caption. The
 * progress bar follows only the most recently shown completable.
 */
using DevUI.Controls;
using DevUI.Formating;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DevUI.UserControls
{
    public class ExecutionPanelBehaviour
    {
        protected readonly IExecutionPanel panel;

        public ExecutionPanelBehaviour(IExecutionPanel panel)
        {
            this.panel = panel;
        }

        public void ShowProgressBar(ICompletable completable)
        {
            currentlyRunning = completable;

            if (completable.HasCompleted)
            {
                panel.ProgresBarVisible(false);
                return;
            }

            panel.ProgresBarVisible(true);
            completable.OnCompleted(() =>
            {
                // An earlier completable finishing after a newer one was shown leaves the bar
                // visible.
                if (currentlyRunning.Equals(completable))
                {
                    panel.ProgresBarVisible(false);
                }
            });
        }

        public void WriteTitle(FormatedString title)
        {
            panel.Title.Caption = title;
        }

        public void WriteInfo(FormatedString info)
        {
            panel.Info.Caption = info;
        }

        /// <summary>
        /// Shows "Retry in (3)", "(2)" and "(1)" a second apart, then calls `retry` after about
        /// three seconds. The caption stays at "(1)" for the caller to replace.
        /// </summary>
        protected async void StartRetryCounter(Action retry)
        {
            int counter = 3;
            while (counter > 0)
            {
                panel.ActionButton.Caption = $"Retry in ({counter})";
                await Timers.WaitAsync(1000);
                counter--;
            }

            retry.Invoke();
        }

        private ICompletable currentlyRunning;
    }
}
