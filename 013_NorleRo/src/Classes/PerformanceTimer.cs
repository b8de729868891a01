/*
 * Measures elapsed time with the dispose pattern. Start stamps the current time and returns the
 * timer, and Dispose stores the result of TimePassed as Value, so a using block around some work
 * captures its duration. The static helpers name each measurement after the calling member.
 */
using System;
using System.Runtime.CompilerServices;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Classes
{
	public class PerformanceTimer : IOptional<TimeSpan>, IOptional, IHasValue<TimeSpan>, IHasValue, IDisposable, IMayHaveName, IHasName, IHasTimestamp
	{
		public static IDisposable Messure([CallerMemberName] string name = null!)
		{
			return new PerformanceTimer().Named(name).Start();
		}

		public static IDisposable Log([CallerMemberName] string name = null!)
		{
			return new LoggedPerformance(name).Start();
		}
		
		public static PerformaceStepper Step([CallerMemberName] string name = null!)
		{
			var stepper = new PerformaceStepper();
			stepper.Start(name);
			
			return stepper;
		}

		public bool HasValue { get; protected set; }

		public TimeSpan Value { get; protected set; }

		public string Name { get; set; } = "";

		public DateTime TimeStamp { get; protected set; } = DateTime.Now;

		public virtual IDisposable Start()
		{
			TimeStamp = DateTime.Now;
			return this;
		}

		public virtual void Dispose()
		{
			// Only the first Dispose records a duration, and later calls keep it.
			if (!HasValue)
			{
				Value = this.TimePassed();
				HasValue = true;
			}
		}
		
		
		public void SetFrom(PerformanceTimer other)
		{
			TimeStamp = other.TimeStamp;
			if (other.HasValue)
			{
				Value = other.Value;
			}
		}
	}
}
