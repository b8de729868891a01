using LanmeDex.Classes;
using LanmeDex.Types;
using NorleRo.SystemClassExtensions;
using static NorleRo.SystemClassExtensions.BitMask;

namespace LanmeDex.Schedules;

/// <summary>
/// Models schedule fields as described in the technical whitepaper.
/// </summary>
public class ModelFields {

	/// <summary>
	/// Models GPS schedule fields 
	/// </summary>
	public class GPSFields {

		/// <summary>
		/// Models a GPS schedule header field
		/// </summary>
		public class Header : ScheduleFields.GPS.Header, IScheduleHeader {

			/// <summary>
			/// Exposes <see cref="ScheduleFields.GPS.Header.CRC"/> as the payload CRC
			/// </summary>
			public short PayloadCRC {
				get => CRC;
				set => CRC = value;
			}

			/// <summary>
			/// Top bit of <see cref="ScheduleFields.GPS.Header.Length_MSB_SkipCount"/>, flags whether the rules carry a skip count.
			/// </summary>
			public bool HasSkipCount {
				// The skip count flag and the length share the MSB byte, so each setter writes
				// both back together.
				get => get().hasCount;
				set => set(value, PayloadLength);
			}

			public short PayloadLength {
				get => get().length;
				set => set(HasSkipCount, value);
			}


			/// <summary>
			/// The length's high byte keeps 7 bits and bit 7 holds the flag; e.g. length 0x0123
			/// with the flag set gives MSB 0x81 and LSB 0x23.
			/// </summary>
			private void set(bool value, short length) {
				// lmsb | llsb
				// Split length into two parts as listed above
				(byte lmsb, byte llsb) = length.Split();

				// Combine skipCountMsb with the L7 bit reserved for the header flag
				lmsb = value ? (byte)(lmsb | 0x80) : (byte)(lmsb & 0x7F);

				Length_LSB = llsb;
				Length_MSB_SkipCount = lmsb;
			}

			private (bool hasCount, short length) get() {
				var hasCount = AsBool(Length_MSB_SkipCount, 7);

				// Bit 7 is masked off so the flag does not count into the length, which allows at
				// most 0x7FFF.
				var length = AsShort(BitMask.Lower<byte>(7, Length_MSB_SkipCount), Length_LSB);

				return (hasCount, (short)length);
			}

			public Header() : base() {}
		}

		/// <summary>
		/// A implementation <see cref="IRuleHeader"/> that models a row <see cref="ScheduleFields.GPS.RuleHeaderSkipCount"/> with an exposed <see cref="Schedule.Rule"/>.
		/// </summary>
		public class RuleHeaderSkipCount : ScheduleFields.GPS.RuleHeaderSkipCount, IRuleHeader, ISettable<Schedule.Rule> {

			public byte AmountSequences {
				get => SequenceCount; 
				set => SequenceCount = value;
			}

			public Schedule.Rule Get() => new() {
				EndTime = Date.FromDays(EndTime),
				StartTime = Date.FromDays(StartTime),
				PeriodLength = PeriodLength,
				SkipCount = SkipCount
			};

			public void Set(Schedule.Rule value) {
				this.EndTime = Date.FromDays(value.EndTime);
				this.StartTime = Date.FromDays(value.StartTime);
				this.PeriodLength = (short)value.PeriodLength;
				// A rule without a skip count writes 0.
				this.SkipCount = (byte)value.SkipCount.GetValueOrDefault();
			}
		}
	}


	/// <summary>
	/// A implementation of <see cref="IScheduleHeader"/> that models a <see cref="ScheduleFields.Header"/> without a skip count.
	/// </summary>
	public class Header : ScheduleFields.Header, IScheduleHeader {
		/// <summary>
		/// This header layout has no skip count; the flag always reads false and setting it has no
		/// effect.
		/// </summary>
		public bool HasSkipCount {
			get => false; 
			set {}
		}

		public short PayloadCRC {
			get => CRC;
			set => CRC = value;
		}

		public short PayloadLength {
			get => Length;
			set => Length = value;
		}
	}

	/// <summary>
	/// Defines an implementation that provides a property for accessing <see cref="ScheduleFields.Sequence.Value"/> as a <see cref="TimeSpan"/>.
	/// </summary>
	public class Rule : ScheduleFields.Sequence, ISettable<Schedule.Sequence> {
		/// <summary>
		/// Offset and duration are kept in minutes and the value is read as a fix rate in seconds.
		/// </summary>
		public Schedule.Sequence Get() => new() {
			Offset = Time.FromMinutes(Offset),
			Duration = Time.FromMinutes(Duration),
			FixRate = Time.FromSeconds(Value)
		};

		public void Set(Schedule.Sequence value) {
			Offset = (ushort)Time.ToMinutes(value.Offset);
			Duration = (ushort)Time.ToMinutes(value.Duration);
			// FixRate must be set; a null fix rate throws here.
			Value = Time.ToSeconds(value.FixRate!.Value);
		}
	}

	/// <summary>
	/// Defines an implementation that provides a property for accessing <see cref="ScheduleFields.RuleHeader"/> as a <see cref="Schedule.Rule"/>.
	/// </summary>
	public class RuleHeader : ScheduleFields.RuleHeader, IRuleHeader, ISettable<Schedule.Rule> {

		public byte AmountSequences {
			get => SequenceCount; 
			set => SequenceCount = value;
		}

		public Schedule.Rule Get() => new() {
			EndTime = Date.FromDays(EndTime),
			StartTime = Date.FromDays(StartTime),
			PeriodLength = PeriodLength,
		};

		public void Set(Schedule.Rule value) {
			this.EndTime = Date.FromDays(value.EndTime);
			this.StartTime = Date.FromDays(value.StartTime);
			this.PeriodLength = (short)value.PeriodLength;
		}
	}

	/// <summary>
	/// Defines an implementation that provides a property for accessing <see cref="ScheduleFields.SequenceNoValue"/> as a <see cref="Schedule.Sequence"/>.
	/// </summary>
	public class RuleNoValue : ScheduleFields.SequenceNoValue, ISettable<Schedule.Sequence> {
		public Schedule.Sequence Get() => new() {
			Offset = Time.FromMinutes(Offset),
			Duration = Time.FromMinutes(Duration)
		};

		public void Set(Schedule.Sequence value) {
			Offset = (ushort)Time.ToMinutes(value.Offset);
			Duration = (ushort)Time.ToMinutes(value.Duration);
		}
	}
}
