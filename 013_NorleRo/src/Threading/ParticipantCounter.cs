/*
 * Adds shorthand overloads for the generic counter, including one that reports whether the caller
 * became the first participant, and a counter keyed on IHasID that treats entries with equal ID as
 * the same participant. ParticipantCounter_OLD keeps the same counting rules in a dictionary keyed
 * directly by the ID value.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Threading;

public static class ParticipantCounterExtensions
{
    public static void RemoveParticipant<TValue>(this ParticipantCounter<TValue> self, TValue key)
    => self.RemoveParticipant(key, () => { });
    public static void AddParticipant<TValue>(this ParticipantCounter<TValue> self, TValue key)
        => self.AddParticipant(key, () => { });
    public static void AddParticipant<TValue>(this ParticipantCounter<TValue> self, TValue key, out bool IsFirst)
    {
        var isFirst = false;
        // The callback runs synchronously before AddParticipant returns, so isFirst is final when
        // copied to the out parameter.
        self.AddParticipant(key, () => isFirst = true);
        IsFirst = isFirst;
    }
}

public class ParticipantCounter : ParticipantCounter<IHasID>
{
    /// <summary>
    /// Two entries count as one participant whenever their ID values match, whatever their other
    /// members.
    /// </summary>
    private static EqualityPredicate<IHasID> comparer => (me, other) => me.ID == other.ID;
    public ParticipantCounter() : base(comparer) { }
}

public class ParticipantCounter_OLD
{
    public bool IsActive(IHasID key) => participants.ContainsKey(key.ID);

    public void AddParticipant(IHasID key, Action onIsFirstParticipant)
    {
        Action? accessTask = null;
        lock (_lock)
        {
            if (participants.ContainsKey(key.ID))
            {
                participants[key.ID]++;
                // Returning inside the lock skips the callback, since only the first participant
                // triggers it.
                return;
            }

            participants.Add(key.ID, 1);
            accessTask = onIsFirstParticipant;
        }

        if (accessTask != null)
            accessTask();
    }

    public void RemoveParticipant(IHasID key, Action onIsLastParticipant)
    {
        Action accessTask = () => { };
        lock (_lock)
        {
            if (participants.TryGetValue(key.ID, out int p))
            {
                if (p > 1)
                {
                    participants[key.ID]--;
                    // An early return leaves the no-op accessTask unused, so only the last removal
                    // runs onIsLastParticipant.
                    return;
                }

                participants.Remove(key.ID);
                accessTask = onIsLastParticipant;
            }
        }

        accessTask();
    }

    object _lock = new();
    IDictionary<int, int> participants = new Dictionary<int, int>();
}
