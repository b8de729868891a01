/*
 * Binds progress streams to a progress bar panel, setting its value, percentage text and caption.
 * ProgressBarBehaviour follows one stream per StartProgress call and resets the panel when
 * disposed. TotalProgressBarBehaviour either subscribes to a stream itself or hands the caller a
 * handler to invoke for each update.
 */
using DevUI.Controls;
using DevUI.Dependencies;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.UserControls;

public class ProgressBarBehaviour : Component
{
    private readonly IProgressBarPanel panel;
    public bool ShowAbsolute { get; set; } = true;

    public ProgressBarBehaviour(IProgressBarPanel panel)
    {
        this.panel = panel;
        // On disposal the bar is left at 0 of 1 with an empty caption, so the panel shows no
        // progress afterwards.
        this.OnDisposal(() =>
        {
            panel.SetProgress(0, 1);
            panel.ProgressInfo.Caption = "";
            panel.ProgressValue.Caption = "0 %";
        });
    }

    /// <summary>
    /// Current is used as is, not shifted by Start; a span of zero or less becomes 1. Once Current
    /// reaches span minus one the bar is snapped full: Start 0, End 10, Current 9 gives 10 of 10.
    /// </summary>
    private void setValue(Progress pr)
    {
        int max = pr.End - pr.Start;
        int cur = pr.Current;
        if (max <= 0)
            max = 1;
        if (cur >= max - 1)
            cur = max;
        panel.ProgressValue.Caption = pr.AsFriendlyPercent();
        this.panel.SetProgress(cur, max);
    }

    public void StartProgress(IStream<Progress> progress, string name = "")
    {
        progress.Subscribe(setValue);
        // Success forces a full bar even if the last value did not reach the end.
        progress.OnSuccess(() => { this.panel.SetProgress(1, 1); });
        panel.ProgressInfo.Caption = name;
        if (ShowAbsolute)
            progress.Subscribe(pr => { panel.ProgressInfo.Caption = $"{name} [{pr.Current}/{pr.End}]"; });
    }
}

public class TotalProgressBarBehaviour : IHasName
{
    public bool ShowAbsolute { get; init; } = true;
    public string Name { get; set; } = "";

    public TotalProgressBarBehaviour(IProgressBarPanel panel, IStream<Progress> progress)
    {
        panel.SetProgress(0, 100);
        // Name is read on each update, so a Name set after construction still shows up. The
        // subscription is disposed together with the stream.
        progress.Subscribe(a =>
        {
            string name = Name;
            if (ShowAbsolute)
                name += $" [{a.Current}/{a.End}]";
            panel.SetProgress(a.Current, a.End);
            panel.ProgressInfo.Caption = name;
        }).DisposeWith(progress);
    }
    
    public TotalProgressBarBehaviour(IProgressBarPanel panel, out Action<Progress> handler)
    {
        panel.SetProgress(0, 100);
        // The caller must invoke this handler for each update; nothing is subscribed here.
        handler = progress =>
        {
            string name = Name;
            if (ShowAbsolute)
                name += $" [{progress.Current}/{progress.End}]";
            panel.SetProgress(progress.Current, progress.End);
            panel.ProgressInfo.Caption = name;
        };
    }
}
