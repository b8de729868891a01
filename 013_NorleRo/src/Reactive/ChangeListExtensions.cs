/*
 * Derives filtered or retyped change lists from a source list. Each method builds a getter that
 * re-queries the source's current Value, and pairs it with the source's Changed signal in a
 * TransitiveChangeList.
 */
namespace NorleRo.Reactive;
using Classes;
using Interfaces;
using Reflexion;

public static class ChangeListExtensions
{
    public static IChangeList<TType> Where<TType>(this IChangeList<TType> self, Predicate<TType> predicate)
        where TType : IHasID
    {
        Getter<IEnumerable<TType>> getter = new Getter<IEnumerable<TType>>(() =>
            self.Value.Where(p =>
            {
                return predicate(p);
            }));
        return new TransitiveChangeList<TType>(getter, self.Changed);
    }
    public static IChangeList<TTarget> SelectType<TSource, TTarget>(this IChangeList<TSource> self)
        where TSource : IHasID
        where TTarget : IHasID
    {
        Getter<IEnumerable<TTarget>> getter =
            new Getter<IEnumerable<TTarget>>(() =>
                self.Value
                    .Where(source =>
                    {
                        // An item passes if HasBaseType or Implements reports TTarget. Only those
                        // items reach the cast through object, so items that match neither are
                        // dropped instead of failing the cast.
                        var baseOk = source.HasBaseType<TTarget>();
                        var impleementsOk = source.Implements<TTarget>();
                        return baseOk || impleementsOk;
                    })
                    .Select(source => (TTarget)(object)source));
        return new TransitiveChangeList<TTarget>(getter, self.Changed);
    }
}
