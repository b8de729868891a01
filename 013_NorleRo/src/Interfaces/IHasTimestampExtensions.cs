/*
 * Compares an object's timestamp with DateTime.Now, with another instant or with another
 * timestamped object. Also keeps the newest entry per key in a dictionary and lists the gaps
 * between consecutive items.
 */
namespace NorleRo.Interfaces
{
	using NorleRo.Extensions;

	public static class IHasTimestampExtensions
	{
		public static TimeSpan TimePassed(this IHasTimestamp self)
		{
			return DateTime.Now - self.TimeStamp;
		}
		public static bool IsOlderThan(this IHasTimestamp self, TimeSpan span)
		{
			// The cutoff is now moved back by span. For example, a 5 s span at 12:00:10 gives
			// 12:00:05, so a 12:00:03 stamp is older. A stamp exactly on the cutoff passes both
			// IsOlderThan and IsMoreRecentThan.
			DateTime comparor = DateTime.Now.AddTicks(-1 * span.Ticks);
			return self.TimeStamp <= comparor;
		}
		public static bool IsMoreRecentThan(this IHasTimestamp self, TimeSpan span)
		{
			DateTime comparor = DateTime.Now.AddTicks(-1 * span.Ticks);
			return self.TimeStamp >= comparor;
		}
		public static bool IsMoreRecentThan(this IHasTimestamp self, UInt32 ms)
		{
			return self.IsMoreRecentThan(TimeSpan.FromMilliseconds(ms));
		}
		public static bool IsMoreRecentThan(this IHasTimestamp self, DateTime other)
		{
			return self.TimeStamp >= other;
		}
		public static bool IsMoreRecentThan(this IHasTimestamp self, IHasTimestamp other)
		{
			return self.IsMoreRecentThan(other.TimeStamp);
		}

		public static void UpdateIfMoreRecent<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, TValue value) where TValue : IHasTimestamp
		{
			// The new value is stored unless the existing entry is at least as recent. Because the
			// comparison uses >=, an equal timestamp keeps the stored entry.
			if (!(self.TryGetValue(key, out var val)
				&& val.IsMoreRecentThan(value)))
				self.AddOrUpdate(key, value);
		}

		public static IEnumerable<string> FriendlyIntervals<TTimed>(this IEnumerable<TTimed> self, Func<TTimed, string> toString)
			where TTimed : IHasTimestamp
		{
			return self
				.Intervals(toString)
				.Select(value => value.Item1 == 0 ?
					"     \t" + value
					: $"{value.Item1} ms\t" + value);
		}

		public static List<(double, string)> Intervals<TTimed>(this IEnumerable<TTimed> self, Func<TTimed, string> toString)
			where TTimed : IHasTimestamp
		{
			List<(double, string)> res = [];

			if (!self.Any())
				return res;

			DateTime last = self.First().TimeStamp;

			// The first item has no predecessor, so its gap is fixed at 0. Each later gap is the
			// milliseconds since the previous item, so stamps at .000, .250 and .400 give 0, 250
			// and 150.
			res.Add((0, toString(self.First())));

			Func<DateTime, DateTime, double> diff = (sooner, later) =>
			{
				var s = (later - sooner);
				s = new TimeSpan(s.Ticks);
				return s.TotalMilliseconds;
			};

			foreach (var v in self.Skip(1))
			{
				res.Add((diff(last, v.TimeStamp), toString(v)));
				last = v.TimeStamp;
			}

			return res;
		}


	}
}
