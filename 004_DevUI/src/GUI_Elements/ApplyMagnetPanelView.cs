using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using NorleRo.Interfaces;
using NorleRo.CleanUp;
using DallaDex.Communication;
using DevUI.UserControls;
using DevUI.Formating;
using DevUI.WinForms;
using NorleRo.Threading;

namespace DevUI.GUI_Elements
{
    /// <summary>
    /// This class manages the content of a StackPanel with a specificly formated 
    /// content of a ApplyMagnet-Function.
    /// The StackPanel is oriented at the look of the pannels with a console like textlog at 
    /// the lower third. 
    /// The user can setup the timeformat and toogle the timestamps as well as defining 
    /// the threshold at which the log is cleared. (Keeping the programm alive without 
    /// an increasing memory usage and K/V recall times)
    /// </summary>
    public class ApplyMagnePanelViewBase : BaseView
    {
        // Available Configure Options
        public bool AutoRetry { get; init; } = true;
        /// <summary>
        /// Seconds counted down before an automatic retry; 3 shows "Retry in (3)", "(2)", "(1)" and
        /// then retries.
        /// </summary>
        protected int AbortCountSeconds { get; set; } = 3;

        private readonly IApplyMagnetPanel panel;

        public ApplyMagnePanelViewBase(IApplyMagnetPanel panel)
        {
            panel.Info.ScrollToBottom = true;
            this.panel = panel;
        }
        /// <summary>
        /// Holds the cancel action of the latest retry setup, so the next EnableRetry can stop an
        /// earlier countdown.
        /// </summary>
        private Action lastAbort = () => { };

        private void resetRetryButton()
        {
            panel.Retry.Caption = "Retry";
            panel.Retry.IsVisible = false;
            panel.Retry.OnClick(() => { });
        }

        protected void EnableRetry(Action Retry, out Action Abort)
        {
            // Stops any countdown still running from a previous call before a new one is set up.
            lastAbort();

            var isAborted = false;
            panel.Retry.IsVisible = true;
            // A manual click marks this setup as aborted first, so a countdown still running does
            // not retry a second time.
            panel.Retry.OnClick(() =>
            {
                isAborted = true;
                Retry();
            });
            lastAbort = () => { isAborted = true; };

            if (AutoRetry)
            {
                var cancelation = new CancelTokenSource();

                // Async void: the countdown runs on after EnableRetry returns, and a cancelled
                // Task.Delay throws inside this lambda.
                Action onAutoRetry = async () =>
                {
                    panel.Retry.IsVisible = true;
                    for (int i = AbortCountSeconds; i > 0; i--)
                    {
                        // Checked before each step so a manual click or a later EnableRetry ends
                        // the countdown within one second.
                        if (isAborted == true) { break; }
                        panel.Retry.Caption = $"Retry in ({i})";
                        await Task.Delay(TimeSpan.FromSeconds(1), cancelation.Token);
                    }
                    if(!isAborted) 
                    {
                        Retry();
                        resetRetryButton();
                    }
                };

                // Kill the previous run 
                lastAbort = () =>
                {
                    isAborted = true;
                    cancelation.Cancel();
                };

                // Start the AutoRetry
                onAutoRetry();
            }

            // The caller gets the action that also cancels the delay when auto retry is on.
            Abort = lastAbort;
        }
    }

    /// <summary>
    /// This class manages the content of a StackPanel with a specificly formated 
    /// content of a ApplyMagnet-Function.
    /// The StackPanel is oriented at the look of the pannels with a console like textlog at 
    /// the lower third. 
    /// The user can setup the timeformat and toogle the timestamps as well as defining 
    /// the threshold at which the log is cleared. (Keeping the programm alive without 
    /// an increasing memory usage and K/V recall times)
    /// </summary>
    public class ApplyMagnetPanelView : BaseView
    {


        public bool AutoRetry { get; set; } = false;

        private List<string> logStack = new List<string>();

        public ApplyMagnetPanelView(IApplyMagnetPanel panel, IDeviceAccessTask task, ExceptionDescriptor format = null)
        {

            Action _logStackClear = () =>
            {
                logStack.Clear();
                // A non-empty task comment is written again after every clear, so it stays at the
                // top of the log.
                if (task is IHasComment t && t.Comment != "" )
                {
                    log(t.Comment, panel.Info);
                }
            };

            _logStackClear();

            // Let the ProgressBar and error messages update the content
            var task_lp = new ProgressBarLoggingView(
                panel: panel.Processing,
                log: panel.Info.Append,
                clearLog: panel.Info.Clear,
                task: task,
                format: format);

            panel.Info.ScrollToBottom = true;

            {
                Action onAutoRetry = async () =>
                {
                    // The countdown is fixed at 3 seconds here and cannot be cancelled; it always
                    // runs to the end.
                    for (int i = 3; i > 0; i--)
                    {
                        panel.Retry.Caption = $"Retry in ({i})";
                        await Task.Delay(1000);
                    }
                    // The retry click is simulated only if the task did not restart during the
                    // countdown.
                    if (!task.IsRunning) panel.Retry.OnClickHandler();
                    panel.Retry.Caption = "Retry"; // Default Reset
                };

                // Allow retry for exceptions
                var task_ex = task.Exceptions.Subscribe(ex =>
                {
                    panel.Retry.IsVisible = true;
                    // Without AutoRetry the Retry button is shown but left disabled.
                    panel.Retry.IsEnabled = AutoRetry;
                    if (AutoRetry)
                    {
                        onAutoRetry();
                    }
                });

                panel.Retry.IsVisible = false;
                panel.Retry.OnClickHandler = () =>
                {
                    panel.Retry.IsVisible = false;
                    _logStackClear();
                    task.Restart();
                };

                Disposables.Collect(task_lp, task_ex).DisposeWith(this);
            }
        }

        private void log(Message msg, ITextField info)
        {
            info.Clear();
            logStack.Add(msg);

            // Clear then set Caption rewrites the whole field from logStack, so only stacked
            // messages stay visible.
            info.Caption = string.Join("\n", logStack);
        }
    }

    public record Message(string Text)
    {
        public MessageType Type { get; init; } = MessageType.Message;
        /// <summary>
        /// An exception turns into a message of type Error that carries the exception text.
        /// </summary>
        public static implicit operator Message(Exception ex) => new Message(ex.Message)
        {
            Type = MessageType.Error
        };
        public static implicit operator Message(string msg) => new Message(msg);
        public static implicit operator string(Message msg) => msg.Text;
    }
}
