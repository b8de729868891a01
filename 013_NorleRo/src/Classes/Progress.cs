/*
 * Tracks a step count between Start and End and turns it into a percentage. Progress<TData> pairs
 * a progress snapshot with a payload. Current is settable while Start and End are init-only, and
 * Empty is one shared instance.
 */
using System;
using System.Linq;
using Serilog;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Classes;

public record Progress<TData>(Progress Token, TData Value) : IHasValue<TData>;

public record Progress
{
    public static Progress Empty { get; } = new();
	public int Start { get; init; } = 0;
	public int Current { get; set; } = 0;
	public int End { get; init; } = 0;

	public Progress() { }
	/// <summary>
	/// Starts at the given step; Value reads the current step.
	/// </summary>
	public Progress(int current) => Current = current;
	public int Value => Current;

	/// <summary>
	/// Pairs this instance itself, not a copy, with the payload.
	/// </summary>
	public Progress<TData> Set<TData>(TData data) => new(this, data);
}

public static class ProgressExtensions
{
	public static double AsPercent(this Progress self)
	{
		var total = self.End - self.Start;
		if (total <= 0) return 0;
		var current = self.Current - self.Start;
		// The last step before End counts as complete. Example: with Start 0 and End 10, Current 9
		// gives 100 and Current 5 gives 50. A zero or negative span returns 0.
		if (current >= (total - 1)) current = total;
		var per = ((double)current / total) * 100.0;
		per = Math.Min(per, 100.0);
		return per;
	}
	
	public static string AsFriendlyPercent(this Progress self, int decimals = 0)
	{
		// The "n" format follows the current culture, so group separators and the decimal mark can
		// vary.
		var format = $"n{decimals}";
		var percent = self.AsPercent().ToString(format);
		return $"{percent}%";
	}
}
