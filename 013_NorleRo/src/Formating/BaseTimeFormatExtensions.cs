/*
 * Breaks a TimeSpan into whole weeks, whole days and a smaller remainder, and renders the result
 * as text such as "1w 2d 03:00:00". It also formats DateTime values with fixed patterns, and
 * parses strings into TimeSpan or DateTime, giving null when parsing fails. Every Friendly24String
 * overload goes through Split and then the tuple overload. That overload prints the remainder
 * through ToDateString, which turns the span's ticks into a DateTime and formats it as a time of
 * day.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleRo.Formating;
public static class BaseTimeFormatExtensions
{
	private const int SecondsPerWeek = 7 * 24 * 3600;
	private const int SecondsPerDay = 24 * 3600;

	/// <summary>
	/// Takes out whole weeks first and then whole days. For example, 9 days 3 hours is 788400 s: 1
	/// week leaves 183600 s, 2 days leave 10800 s, so the result is (1, 2, 03:00:00). A remainder
	/// that is not above zero comes back as null, and that includes negative spans.
	/// </summary>
	public static (int Weeks, int Days, TimeSpan? SmallerTimeSpan) Split(this TimeSpan self)
	{
		double seconds = self.TotalSeconds;
		int weeks = (int)(seconds / SecondsPerWeek);
		seconds -= weeks * SecondsPerWeek;
		int days = (int)(seconds / SecondsPerDay);
		seconds -= days * SecondsPerDay;
		var smallerSpan = TimeSpan.FromSeconds(seconds);

		return (weeks,
					days,
					smallerSpan.TotalSeconds > 0 ? smallerSpan : null);
	}

	/// <summary>
	/// A null span splits to (0, 0, null).
	/// </summary>
	public static (int Weeks, int Days, TimeSpan? SmallerTimeSpan) Split(this TimeSpan? self) =>
		self?.Split() ?? (0, 0, null);

	public static string Friendly24String(this TimeSpan self) => self.Split().Friendly24String();

	public static string Friendly24String(this TimeSpan? self) => self.Split().Friendly24String();

	public static string Friendly24String(this (int Weeks, int Days, TimeSpan? SmallerTimeSpan) wdh)
	{
		var result = new List<string>();
		if (wdh.Weeks != 0)
			result.Add($"{wdh.Weeks}w");
		if (wdh.Days != 0)
			result.Add($"{wdh.Days}d");
		// A null remainder prints as 00:00:00. The remainder is under one day, so "HH:mm:ss" shows
		// all of it.
		result.Add((wdh.SmallerTimeSpan ?? TimeSpan.FromSeconds(0)).ToDateString("HH:mm:ss"));
		return string.Join(" ", result);
	}

	public static string ToDateString(this TimeSpan self, string format = "")
	{
		// An empty format falls back to the TimeSpan's own text. So does a format that
		// DateTime.ToString rejects.
		if (format == "") return self.ToString();
		var dateTime = new DateTime(self.Ticks);
		try
		{
			return dateTime.ToString(format);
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
		return "";
	}

	public static string FriendlyTime(this DateTime self, bool seconds = true) =>
		seconds ? self.ToString("HH:mm:ss") : self.ToString("HH:mm");

	/// <summary>
	/// "HH" is the 24 hour clock, so 13:00 and 01:00 give different text.
	/// </summary>
	public static string ToVASFileTime(this DateTime date) => date.ToString("yyyyMMddHHmmss");

	public static string FriendlyDateAndTime(this DateTime self, bool seconds = true) => seconds ? self.ToString("dd.MM.yyyy, HH:mm:ss") : self.ToString("dd.MM.yyyy, HH:mm");

	public static string FriendlyDateTillSeconds(this DateTime? date) => date is null ? "" : date.Value.FriendlyDateAndTime();

	public static TimeSpan? ParseAsTimeSpan(this string self)
	{
		// A bare integer is read as hours from 0 to 24, so "24" gives one day. Any other integer
		// returns null without trying TimeSpan.TryParse. Other text, such as "1:30", goes to
		// TimeSpan.TryParse.
		if (int.TryParse(self, out int hour))
		{
			if (hour < 0) return null;
			if (hour > 24) return null;
			return TimeSpan.FromHours(hour);
		}

		if (TimeSpan.TryParse(self, out TimeSpan result))
			return result;
		return null;
	}

	public static DateTime? ParseAsDate(this string self)
	{
		if (DateTime.TryParse(self, out var result))
			return result;
		return null;
	}
}
