/*
 * Forwards progress snapshots to a callback. The plain ProgressSink starts with no Resume, so
 * reports are dropped until the first SetTotal. That call sets the range, records the caller name
 * and reports the start step; later SetTotal calls do nothing. Each report replaces Resume with a
 * copy holding the new Current and passes it to the callback. The generic sink starts from
 * Progress.Empty and also passes a payload. Notify pushes text to Messages, which replays the
 * latest message to new subscribers.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public static class ProgressTokenExtension
{
    /// <summary>
    /// Counts steps left, not the full span: End 10 and Current 3 give 7.
    /// </summary>
    public static int Total(this ProgressSink self) =>
        self.HasValue ? self.Resume.End - self.Resume.Current : 0;

    public static int CurrentPosition(this ProgressSink self) =>
        self.HasValue ? self.Resume.Current : 0;

    public static void Increment(this ProgressSink self)
    {
        if (self.HasValue)
            self.ReportProgress(++self.Resume.Current);
    }

    public static void Increment<TValue>(this ProgressSink<TValue> self, TValue value)
    {
        if (self.HasValue)
            self.ReportProgress(self.Resume.Current + 1, value);
    }

    /// <summary>
    /// The caller name is captured at this extension and passed on, so it names the code that
    /// called the extension.
    /// </summary>
    public static void SetTotal(this ProgressSink self, int end, [System.Runtime.CompilerServices.CallerMemberName] string caller = "") =>
        self.SetTotal(0, end, caller);
}

public class ProgressSink<TValue>(Action<Progress<TValue>> sink) : IOptional
{
    public Progress Resume { get; set; } = Progress.Empty;

    public ProgressSink(Action<Progress> withProgress, Action<TValue> withValue) : this((Progress<TValue> p) =>
    {
        withProgress(p.Token);
        withValue(p.Value);
    }) { }

    private Action<Progress<TValue>> onProgress = sink;
    public bool HasValue => Resume is not null;

    public void ReportProgress(int current, TValue payload)
    {
        if (HasValue)
        {
            this.Resume = this.Resume with { Current = current };
            onProgress(Resume.Set(payload));
        }
    }

    /// <summary>
    /// start is ignored; the range is reset to run from 0 to end.
    /// </summary>
    public void SetTotal(int start, int end) =>
        Resume = new()
        {
            Start = 0,
            Current = 0,
            End = end,
        };
}

public class ProgressSink : IOptional, IHasName
{
    private System.Reactive.Subjects.ISubject<string> _messages = new System.Reactive.Subjects.ReplaySubject<string>(1);
    private readonly Action<Progress> onProgress;
    public ProgressSink(Action<Progress> onProgress) =>
        this.onProgress = onProgress;

    public static implicit operator ProgressSink(Action<Progress> onProgress) =>
        new(onProgress);

    public virtual void ReportProgress(int current)
    {
        if (HasValue)
        {
            Resume = Resume with { Current = current };
            onProgress(Resume);
        }
    }

    public IObservable<string> Messages => _messages;

    public void SetTotal(int start, int end, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
    {
        if (!HasValue)
        {
            Resume = new() { Start = start, End = end };
            Name = caller;
            ReportProgress(start);
        }
    }

    public bool HasValue => Resume is not null ;
    public Progress? Resume { get; set; }
    public void Notify(string msg) => _messages.OnNext(msg);

    public string Name { get; set; } = "";
}
