/*
 * Progress bar contract extending IProgressBarNew with marquee start and stop, finish, position by
 * current and total, and progress from an ICompletable or a Progress; ProgressChanged emits int
 * values.
 */
using DevUI.WinForms;
using System;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.Controls
{
    public interface IProgressBar : IProgressBarNew
    {
        void StartMaquee();
        void StopMarquee();
        void Finish();
        void SetPosition(int current, int total);
        IObservable<int> ProgressChanged { get; }

        void SetProgress(ICompletable completableProgress);
        void SetProgress(Progress progress);
    }
}
