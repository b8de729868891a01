namespace LanmeDex.Schedules;

/// <summary>
/// The device-independent form of a schedule: rules, each with its sequences, as the schedule
/// fields (ModelFields) read and write them.
/// </summary>
public class Schedule
{
	public class Rule
	{
		public DateOnly StartTime { get; set; }
		public DateOnly EndTime { get; set; }
		public int PeriodLength { get; set; }

		/// <summary>
		/// Null for rule layouts without a skip count.
		/// </summary>
		public int? SkipCount { get; set; }
		public List<Sequence> Sequences { get; set; } = new();
	}

	public class Sequence
	{
		public TimeSpan Offset { get; set; }
		public TimeSpan Duration { get; set; }

		/// <summary>
		/// Null for sequence layouts without a value.
		/// </summary>
		public TimeSpan? FixRate { get; set; }
	}
}
