/*
 * Small helpers: wrapping a value in a one-item list, adding many values to a set, running an
 * action on an ID match, and an emptiness test.
 */
namespace NorleRo.Linq
{
    public static class LinqCommonExtensions
    {
        public static List<TType> ToSingleElementList<TType>(this TType self)
        => new List<TType> { self };


        public static void AddRange<TValue>(this ISet<TValue> self, IEnumerable<TValue> values)
            => values.ForEach(v => self.Add(v));
        public static void OnValue<TValue>(this IEnumerable<TValue> self, Interfaces.IHasID id, Action<TValue> onValue)
            where TValue : NorleRo.Interfaces.IHasID
        {
            // The action runs only when TryGetID reports a match.
            if (self.TryGetID(id, out var v))
                onValue(v);
        }
        public static bool Empty<TValue>(this IEnumerable<TValue> self)
        => self.Any() is false;
    }
}
