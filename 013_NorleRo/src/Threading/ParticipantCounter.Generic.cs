/*
 * Counts how many participants currently hold each key, matching keys through a supplied equality
 * predicate rather than the dictionary's own lookup. Adding the first participant of a key, or
 * removing the last, runs a caller-supplied action; counts change under a lock, but the action
 * runs after the lock is released so callback code never executes while it is held.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Threading;
public class ParticipantCounter<TType>
{
    public ParticipantCounter(EqualityPredicate<TType> comparer)
    {
        this.comparer = comparer;
    }

    readonly EqualityPredicate<TType> comparer;
    readonly object _lock = new();
    readonly IDictionary<TType, int> participants = new Dictionary<TType, int>();
    public bool IsActive(TType key) => this.participants.Keys.Contains(comparer.Compare(key));

    /// <summary>
    /// This method uses predicate-comparison. For ambigous types, this is therefore better than using the indexer
    /// </summary>
    private bool TryGetEqualityKey(TType ask, out TType key) => this.participants.Keys.TryGet(comparer.Compare(ask), out key);

    public void AddParticipant(TType key, Action onIsFirstParticipant)
    {
        var accessTask = () => { };

        lock (this._lock)
        {
            // A key that compares equal through the predicate reuses the stored key even when it
            // is a different object.
            if (this.TryGetEqualityKey(key, out var lockKey))
            {
                participants[lockKey]++;
            }

            else
            {
                participants.Add(key, 1);
                accessTask = onIsFirstParticipant;
            }
        }

        accessTask();
    }

    public void RemoveParticipant(TType key, Action onIsLastParticipant)
    {
        var accessTask = () => { };

        lock (_lock)
        {
            // With a key added twice, the first remove drops the count to 1 and the second deletes
            // the entry and runs onIsLastParticipant; removing an unknown key does nothing.
            if (this.TryGetEqualityKey(key, out var lockKey) && participants.TryGetValue(lockKey, out int p))
            {
                if (p > 1)
                {
                    this.participants[lockKey]--;
                }

                else
                {
                    this.participants.Remove(lockKey);
                    accessTask = onIsLastParticipant;
                }
            }
        }

        accessTask();
    }
}
