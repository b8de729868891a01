/*
 * Extension helpers that turn DateTime and TimeSpan values, including their nullable forms, into
 * display strings, and parse user text back into them. Split breaks a span into whole weeks, whole
 * days and a leftover span. Friendly24String joins those parts, rendering the leftover through
 * ToDateString as a clock time. The Friendly*, FileTime and precision methods are fixed format
 * patterns on DateTime.ToString, so their output follows the current culture's separators only
 * where the pattern leaves them open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using static System.Net.Mime.MediaTypeNames;

namespace NorleRo.Formating
{
	public static class DateTimeExtensions
	{
		public static bool IsDifferentDay(this DateTime self, DateTime other) => !IsSameDay(self, other);
		/// <summary>
		/// Compares calendar year, month and day only, so the time of day and DateTimeKind are
		/// ignored.
		/// </summary>
		public static bool IsSameDay(this DateTime self, DateTime other) =>
			self.Day == other.Day
			&& self.Month == other.Month
			&& self.Year == other.Year;

		public static string Format(this DateTime self, FormatOption.DateTime format)
		{
			// The format string comes from a FormatAttribute on the enum value. A missing
			// attribute or an empty FormatString both fall back to the default ToString.
			if (format.TryGetAttribute( out FormatAttribute attribute))
			{
				if (attribute.FormatString != "")
				{
					return self.ToString(attribute.FormatString);
				}
				else
				{
					return self.ToString();
				}
			}
			else
			{
				return self.ToString();
			}
		}


		private const int SecondsPerWeek = 7 * 24 * 60 * 60;
		private const int SecondsPerDay = 24 * 60 * 60;
		public static (int Weeks, int Days, TimeSpan? Remainder) Split(this TimeSpan self)
		{
			var totalSeconds = self.TotalSeconds;

			// Integer casts truncate toward zero. Example: 9 days 3 hours is 788400 s, giving
			// weeks 1 (788400/604800) and a 183600 s remainder. That remainder gives days 2 and a
			// 10800 s, or 3 hour, leftover.
			int weeks = (int)(totalSeconds / SecondsPerWeek);
			var remainder_days = totalSeconds - weeks * SecondsPerWeek;

			int days =	  (int)(remainder_days / SecondsPerDay);
			var remainder_hours   = remainder_days - days * SecondsPerDay;

			var rest = TimeSpan.FromSeconds( remainder_hours );

			return (
				  weeks
				, days
				, rest.TotalSeconds <= 0 ? null : rest
				);
		}

		public static (int Weeks, int Days, TimeSpan? Remainder) Split(this TimeSpan? self)
		{
			if (self.HasValue)
			{
				return self.Value.Split();
			}
			else
			{
				return (0, 0, null);
			}
		}

		public static string TimerString(this IHasTimestamp self) => self.TimePassed().TimerString();

		public static string TimerString(this TimeSpan self)
		{
			// Spans above one second print as seconds to three decimals, e.g. "1.235s". Anything
			// up to and including one second prints as whole milliseconds, e.g. "250ms".
			if (self.TotalSeconds > 1)
			{
				return $"{self.TotalSeconds:n3}s";  
			}

			return $"{self.TotalMilliseconds:n0}ms";
		}

		public static string Friendly24String(this TimeSpan self) => Friendly24String(self.Split());
		public static string Friendly24String(this TimeSpan? self) => Friendly24String(self.Split());
		public static string Friendly24String(this (int Weeks, int Days, TimeSpan? Remainder) wdh)
		{
			var ret = new List<string>();
			if (wdh.Weeks != 0)
				ret.Add($"{wdh.Weeks}w");

			if (wdh.Days != 0)
				ret.Add($"{wdh.Days}d");
			
			// A null remainder still prints as 00:00:00, so the time part is always present, e.g.
			// "1w 2d 03:00:00".
			var rest = wdh.Remainder ?? default(TimeSpan);

			ret.Add(rest.ToDateString("HH:mm:ss"));

			return string.Join(" ", ret);
		}

		public static string ToDateString(this TimeSpan self, string format = "")
		{
			if (format == "") 
				return self.ToString();

			// The ticks become a DateTime in year 1, so "HH:mm:ss" reads the span's hours, minutes
			// and seconds. The days are already removed by Split.
			var dt = new DateTime(self.Ticks);
			try
			{
				return dt.ToString(format);
			}
			catch
			{
				return self.ToString();
			}
		}

		public static string ToString(this TimeSpan? self, string format = "")
		{
			if (self.HasValue)
			{
				return self.Value.ToDateString(format);
			}
			else
			{
				return "";
			}
		
		}

		public static string FriendlyTime(this DateTime self, bool seconds = true)
		{
			if (!seconds)
				return self.ToString("HH:mm");
			else
				return self.ToString("HH:mm:ss");
		}

		public static string FriendlyDate(this DateTime self)
		{
			return self.ToString("dd.MM.yyyy");
		}

		public static string ToDRANOVEXFileTime( this DateTime date)
		{
			return date.ToString("yyyyMMddHHmmss");
		}
		public static string FriendlyDateAndTime(this DateTime self, bool seconds = true)
		{
			if (!seconds)
				return self.ToString("dd.MM.yyyy, HH:mm");
			else
				return self.ToString("dd.MM.yyyy, HH:mm:ss");
		}

		public static string FriendlyDateTillSeconds(this DateTime? date)
		{
			if (!date.HasValue) return "";

			return date.Value.FriendlyDateAndTime(true);
		}

		public static string FriendlyPrecisionTime(this DateTime date)
		{
			return date.ToString("HH:mm:ss:ff");
		}

		public static TimeSpan? ParseAsTimeSpan(this string self)
		{
			if (int.TryParse(self, out var hours))
			{
				// A bare integer from 0 to 24 means whole hours, so "8" gives 08:00. "25" returns
				// null rather than falling through to TimeSpan parsing.
				if(hours >= 0 && hours <= 24) 
				{ 
					return TimeSpan.FromHours(hours);
				}
				else
				{
					return null;
				}
			}
			else
			{
				if (!TimeSpan.TryParse(self, out var result))
				{
					return null;
				}
				
				return result;
			}
		}
		public static DateTime? ParseAsDate(this string self)
		{
			if (!DateTime.TryParse(self, out var result))
			{
				return null;
			}

			return result;
		}
	}
}
