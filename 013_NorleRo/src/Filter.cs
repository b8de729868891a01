/*
 * A key passes when Accept holds and Ignore does not; by default every key passes.
 */
namespace NorleRo
{
    public class Filter<TKey>
    {
        public Predicate<TKey> Accept { get; set; } = (TKey _) => true;
        public Predicate<TKey> Ignore { get; set; } = (TKey _) => false;

        public bool IsSatisfied(TKey key) => Accept(key) && !Ignore(key);
    }
}
