/*
 * A parameterless boolean test and a two-argument equality comparison delegate.
 */
namespace NorleRo;

public delegate bool Predicate();

public delegate bool EqualityPredicate<TCompare>(TCompare self, TCompare other);
