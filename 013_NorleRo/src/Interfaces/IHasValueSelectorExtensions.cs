/*
 * LINQ-style projections unwrap value holders. Optional items without a value are dropped, while
 * IHasValue items are always read. Each value can optionally be passed through a selector.
 */
using NorleRo.Generics;

namespace NorleRo.Interfaces
{

	public static class IHasValueSelectorExtensions
	{
		public static IEnumerable<TValue> SelectValues<TValue>(this IEnumerable<IOptional<TValue>> self)
		{
			return self.Where(s => s.HasValue)
				.Select(s => s.Value);
		}
		public static IEnumerable<TResult> SelectValues<TValue, TResult>(this IEnumerable<IOptional<TValue>> self, Func<TValue, TResult> selector)
		{
			return self.Where(s => s.HasValue)
					.Select(s => selector(s.Value));
		}
		public static IEnumerable<TValue> SelectValues<TValue>(this IEnumerable<IHasValue<TValue>> self)
		{
			return self.Select(s => s.Value);
		}
		public static IEnumerable<TResult> SelectValues<TValue, TResult>(this IEnumerable<IHasValue<TValue>> self, Func<TValue, TResult> selector)
		{
			return self.Select(s => selector(s.Value));
		}
		/// <summary>
		/// Each source is first mapped to an optional, and only the optionals that hold a value are
		/// kept.
		/// </summary>
		public static IEnumerable<TValue> SelectValues<TSource, TValue>(this IEnumerable<TSource> self, Func<TSource, IOptional<TValue>> selector)
		{
			return self.Select(selector)
					 .SelectValues();
		}
	}
}
