using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Threading;


/// <summary>
/// Dumbed down, untyped version of <see cref="ParticipantCounter{TType}"/>
/// for Iteration - only a singular instance participating? Not an extra supportable binding
/// </summary>
public class ParticipantCounterSlim
{
    ParticipantCounter counter { get; } = new();
    /// <summary>
    /// One fixed ID for every call, so all Increment calls share a single counter entry.
    /// </summary>
    IHasID ID { get; } = new DeviceConfigEntry(1, "token");
    readonly Action onFirstParticipant;
    readonly Action onLastparticipant;

    /// <param name="onFirstParticipant">This task will be run when the first consumer restores access attempts -> Counter starts over</param>
    /// <param name="onLastparticipant">This task will be called when the last consumer of this binding restores access attempts (<see cref="Decrement"/> call)</param>
    public ParticipantCounterSlim(Action onFirstParticipant, Action onLastparticipant)
    {
        this.onFirstParticipant = onFirstParticipant;
        this.onLastparticipant = onLastparticipant;
    }

    /// <summary>
    /// onFirstParticipant runs each time the count goes from 0 to 1, also after it has returned to
    /// 0.
    /// </summary>
    public void Increment()
    {
        this.counter.AddParticipant(this.ID, this.onFirstParticipant);
    }

    public void Decrement()
    {
        // A Decrement without a matching Increment does nothing.
        this.counter.RemoveParticipant(this.ID, this.onLastparticipant);
    }

    /// <summary>
    /// Does not decrement now; disposing the result calls Decrement.
    /// </summary>
    public IDisposable DecrementOnDispose()
    {
        return Disposables.Do(this.Decrement);
    }
}
