/*
 * Abstract base for schedules that keep their rules as a list of Schedule.Rule.
 * ScheduleSerializer.Serialize accepts only this type and uses Type to pick the implementation.
 */
using System.Collections.Generic;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.SystemClassExtensions;
using NorleRo.Formatters;
using NorleRo.Reflexion;
using IxdaVel.Types;



namespace LanmeDex.Schedules;

public abstract class DRANOVEXSchedule : DRANOVEXData, IScheduleSerializer {
	public List<Schedule.Rule> Rules { get; set; }
	/// <summary>
	/// Key into the ScheduleSerializer mapping; a value with no entry there makes Serialize throw a
	/// SerializationException.
	/// </summary>
	public abstract VASScheduleType Type {get;}
	
	public abstract Validation<DRANOVEXData> DeserializeData(ByteArray input);
	public abstract ByteArray SerializeData(DRANOVEXData schedule);
}
