/*
 * Drives a progress bar and a status label from running tasks. Post runs a single task and shows
 * its name while it runs. Queue hands a batch to a ProgressCollector, which gets the label and bar
 * setters, a 1.5-second MaxIdle and the AfterAll callback. AfterAll reports completion and fills
 * the bar, then half a second later hides the bar and clears the label.
 */
using DevUI.WinForms;
using MoreLinq;
using System;
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Linq;
using System.Reactive.Linq;
using System.Reactive.PlatformServices;
using System.Reflection.Metadata;
using System.Threading.Tasks;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DevUI.Controls
{
    public class ProgressBarCollectionView 
    {
        ProgressCollector collector ;
        private readonly IProgressBarNew progressBar;
        private readonly ILabel progressInfo;
        private Action<string> PutMessage;
        private Action MaybeInit;

        public ProgressBarCollectionView(IProgressBarNew progressBar, ILabel progressInfo)
        {
            this.progressBar = progressBar;
            this.progressInfo = progressInfo;

            PutMessage = (msg) =>
            {
                progressInfo.Caption = msg;
            };
            MaybeInit = () =>
            {
                // An empty caption is taken to mean nothing is in progress, so only then is the
                // bar given its starting progress.
                var shouldInit = progressInfo.Caption == "";
                if (shouldInit) progressBar.SetProgress(new ProgressTotal(1, 10));
            };

            Action AfterAll = async () =>
            {
                // "Completed" appears only when the collector counted no errors; otherwise the
                // last message stays until the caption is cleared.
                if(collector.ErrorCount == 0)
                    PutMessage("Completed");
                
                progressBar.SetProgress(new ProgressTotal(1, 1));
                await Task.Delay(500);
                progressBar.IsVisible = false;
                PutMessage("");
            };

            collector = new ProgressCollector(AfterAll)
            {
                MaxIdle = TimeSpan.FromSeconds(1.5)
            };
        }

        public ICompletableResult Post(NamedTask task)
        {
            PutMessage(task.Name);

            return task
                .Run()
                .AsCompletable()
                .OnCompleted(async () =>
                {
                    await Task.Delay(300);
                    // Clears the caption only if it still shows this task's name, so a message put
                    // there by a later task is not wiped.
                    if (progressInfo.Caption == task.Name) PutMessage("");
                })
                ;
        }

        public ICompletableResult Queue(IEnumerable<NamedTask> tasks)
        {
            MaybeInit();

            return collector.Queue(tasks, PutMessage, progressBar.SetProgress);
        }


    }
}
