/*
 * Wraps values with the time they were created, taken from DateTime.Now as local time.
 * Timed<TValue> converts implicitly to and from its value. TimedID also exposes the ID of the
 * value it wraps. The non-generic Timed holds only a timestamp that can be refreshed. The
 * extension method filters a sequence by how recent each item is and can order the result newest
 * first.
 */
using NorleRo.Linq;

namespace NorleRo.Interfaces
{
    public record TimedID<TValue> : IHasTimestamp, IHasValue<TValue>, IHasID where TValue : IHasID
    {
        private readonly TValue value;
        private readonly DateTime timeStamp;

        public TimedID(TValue Value)
        {
            value = Value;
            timeStamp = DateTime.Now;
        }

        public TValue Value
        {
            get => value;
            // The init accessors let object initializers and with-expressions replace the field
            // after the constructor has stamped it.
            init => this.value = value;
        }

        public DateTime TimeStamp
        {
            get => timeStamp;
            init => this.timeStamp = value;
        }

        /// <summary>
        /// Read from the wrapped value on every access, so it follows any change to that value's
        /// ID.
        /// </summary>
        public int ID => Value.ID;
    }

    public record Timed<TValue> : IHasTimestamp, IHasValue<TValue>
    {
        private readonly TValue value;
        private readonly DateTime timeStamp;

        public Timed(TValue Value)
        {
            value = Value;
            timeStamp = DateTime.Now;
        }

        public TValue Value
        {
            get => value;
            init => this.value = value;
        }

        public static implicit operator TValue(Timed<TValue> value) => value.Value;
        /// <summary>
        /// Every conversion from a raw value creates a new wrapper stamped with the current time.
        /// Converting the same value twice gives two different timestamps.
        /// </summary>
        public static implicit operator Timed<TValue>(TValue Value) => new Timed<TValue>(Value);
        public DateTime TimeStamp
        {
            get => timeStamp;
            init => this.timeStamp = value;
        }
    }

    public class Timed : IHasTimestamp
    {
        /// <summary>
        /// Sets the timestamp to the given time instead of the time of creation.
        /// </summary>
        public static implicit operator Timed(DateTime time)
        {
            return new Timed() { TimeStamp = time };
        }

        public static Timed<TValue> Create<TValue>(TValue value) { return new Timed<TValue>(value); }

        public void RefreshTimeStamp() { TimeStamp = DateTime.Now; }
        /// <summary>
        /// Set when the object is created and reset only by RefreshTimeStamp or the DateTime
        /// conversion.
        /// </summary>
        public DateTime TimeStamp { get; private set; } = DateTime.Now;
    }

    public static class IHasTimeStampLinqExtensions
    {
        public static IEnumerable<TTimed> MoreRecentThan<TTimed>(this IEnumerable<TTimed> self, TimeSpan span, bool sortbyNewest = false) where TTimed : IHasTimestamp
        {
            Predicate<TTimed> predicate = (TTimed time) => time.IsMoreRecentThan(span);
            var filteredList = self.WherePredicate(predicate);

            // Without sorting, the filtered sequence is returned as it is.
            if(sortbyNewest == false)
            {
                return filteredList;
            }

            // The comparison sorts oldest first, and the reverse that follows turns it into newest
            // first. For example, times 10:00, 9:00 and 11:00 end up as 11:00, 10:00, 9:00.
            var newSortedList = filteredList.SortedList((one, two) => one.TimeStamp.CompareTo(two.TimeStamp));
            newSortedList.Reverse();
            return newSortedList;
        }
    }
}
