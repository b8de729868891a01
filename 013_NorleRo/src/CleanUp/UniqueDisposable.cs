namespace NorleRo.CleanUp;

/// <summary>
/// Holds one disposable at a time: setting Value disposes the one held before.
/// </summary>
public class UniqueDisposable : IDisposable
{
    private IDisposable current = Disposables.DoNothing;

    public IDisposable Value
    {
        get => current;
        set
        {
            var previous = Interlocked.Exchange(ref current, value);
            if (!ReferenceEquals(previous, value))
                previous.Dispose();
        }
    }

    public void Dispose() => Value = Disposables.DoNothing;

    /// <summary>
    /// Disposes the held disposable; the holder stays usable.
    /// </summary>
    public void Clear() => Dispose();
}
