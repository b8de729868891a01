/*
 * Runs batches of named tasks one batch at a time and reports messages, errors and overall
 * progress through callbacks. Queue adds each batch's size to a running total and wraps the
 * caller's callbacks so that a shown error message takes precedence. It then hands the batch to
 * queue, which runs it on the thread pool behind a one-slot semaphore. Each batch's result joins a
 * composite. When the composite reports completion, the collector waits MaxIdle, re-checks, then
 * resets its counters and calls onDone. ControlAutoSizeExtension sizes controls to the width of
 * their text.
 */
using System;
using DevUI.GUI_Elements;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using static NorleRo.Threading.Timers;
using static DevUI.Tracing.TraceGUI;
using DevUI.UserControls;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DevUI.Controls
{
    public class ProgressCollector
    {
        /// <summary>
        /// Delay after the composite reports completion before the reset is attempted.
        /// </summary>
        public TimeSpan MaxIdle { get; init; } = TimeSpan.FromMilliseconds(250);
        public TimeSpan ErrorDisplayTime { get; init; } = TimeSpan.FromSeconds(2);
        public ExceptionDescriptor ExceptionFormat { get; init; } = ex => ex.Message;
        /// <summary>
        /// Accumulates across every batch queued until the reset, so progress spans all of them.
        /// </summary>
        private int TotalCount = 0;
        private int currentStep = 0;
        public int ErrorCount { get; private set; } = 0;
        private CompletableResultComposite queueContainer = new();
        /// <summary>
        /// An initial count of one lets only one batch run at a time.
        /// </summary>
        private SemaphoreSlim sequential = new SemaphoreSlim(1);
        private string errorMessage = "";
        public ProgressCollector(Action onDone)
        {
            // The reset is done only if HasCompleted is still true after the delay.
            queueContainer.Completed.Subscribe(async () =>
            {
                await Task.Delay(MaxIdle); // Reason is to wait a bit later in case new elements appear
                if (queueContainer.HasCompleted)
                {
                    queueContainer.Clear();
                    TotalCount = 0;
                    currentStep = 0;
                    onDone();
                }
            });
        }
        public ICompletableResult Queue(IEnumerable<NamedTask> tasks, Action<string> putMessage, Action<ProgressTotal> onProgress)
        {
            TotalCount += tasks.Count();
            // Ordinary task-name messages are dropped while an error message is being shown.
            var result = queue(tasks, msg => { if (errorMessage == "") putMessage(msg); },
                err =>
                {
                    // The first error formats and shows the message and schedules a reset after
                    // ErrorDisplayTime. Later errors within that window repeat the message with a
                    // count; for example, the third error shows the message followed by "[3]".
                    if (ErrorCount++ == 0)
                    {
                        errorMessage = ExceptionFormat(err);
                        putMessage(errorMessage);
                        // Let the error message be displayed a short time before starting over with different messages
                        Run(ErrorDisplayTime, () =>
                        {
                            ErrorCount = 0;
                            errorMessage = "";
                        });
                    }
                    else
                    {
                        putMessage(errorMessage + $" [{ErrorCount}]");
                    }
                }
                , () => onProgress(new ProgressTotal(++currentStep, TotalCount)));
            queueContainer.Add(result);
            return result;
        }
        private ICompletableResult queue(IEnumerable<NamedTask> tasks, Action<string> putMessage, Action<Exception> putErrorMessage, Action stepDone)
        {
            var result = new CompletionResult();
            // Only allow one process to run at a time. Since the previous 
            // one may have only been waiting for slow data to stream.
            Task.Run(async () =>
            {
                // Blocks until the previous batch releases the semaphore.
                sequential.Wait();
                try
                {
                    foreach (var task in tasks)
                    {
                        putMessage(task.Name);
                        var success = await task.Run();
                        // A failed task is reported and the loop moves on to the next task.
                        if (!success.Success) putErrorMessage(success.Exception!);
                        stepDone();
                    }
                }
                finally
                {
                    // Runs even if a task throws, so later batches are not blocked and the
                    // composite still sees this result complete.
                    sequential.Release();
                    result.SetCompleted(true);
                }
            });
            // Returned before the batch has started running.
            return result;
        }
    }
    public static class ControlAutoSizeExtension
    {
        /// <summary>
        /// The trailing space adds a little slack to the measured width; the width is set through
        /// InvokeOrCallOrWhatever.
        /// </summary>
        public static void AdjustWidthExt(this Control control)
        {
            var result = TextRenderer.MeasureText(control.Text + " ", control.Font);
            control.InvokeOrCallOrWhatever(() => control.Width = result.Width);
        }
        public static void InsertTextAndAdjustWidthExt(this Control control, string text)
        {
            // Measures the new text before either value changes, then sets width and text together
            // in one call.
            var result = TextRenderer.MeasureText(text + " ", control.Font);
            control.InvokeOrCallOrWhatever(() =>
            {
                control.Width = result.Width;
                control.Text = text;
            });
        }
    }
}
