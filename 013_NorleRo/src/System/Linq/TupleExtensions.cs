/*
 * Lets homogeneous two- and three-element tuples be iterated in order. Select copies the three
 * values into a list and maps them with deferred Enumerable.Select.
 */
using System.Collections.Generic;
namespace System.Linq;

public static class TupleExtensions {
	public static void ForEach<TValue>(this (TValue, TValue) self, Action<TValue> onValue) {
		onValue(self.Item1);
		onValue(self.Item2);
	}
	public static void ForEach<TValue>(this (TValue, TValue, TValue) self, Action<TValue> onValue) {
		onValue(self.Item1);
		onValue(self.Item2);
		onValue(self.Item3);
	}
	public static IEnumerable<TResult> Select<TValue, TResult>(this (TValue, TValue, TValue) self, Func<TValue, TResult> cast) {
		var values = new List<TValue>();
		self.ForEach(values.Add);
		return Enumerable.Select(values, cast);
	}
}
