/*
 * Builds predicates: one that holds when any listed predicate holds, so never for an empty list,
 * and one that fixes an equality predicate's second argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleRo;

public static class PredicateLinqExtensions
{
    public static Predicate<TValue> CombinePredicates<TValue>(this IEnumerable<Predicate<TValue>> self) 
        => value=>self.Any(p=>p(value));
    public static Predicate<TValue> Compare<TValue>(this EqualityPredicate<TValue> self, TValue me) => other => self(other, me);
}
