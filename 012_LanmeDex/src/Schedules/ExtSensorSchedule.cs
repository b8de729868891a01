using NorleRo.Attributes;
using LanmeDex.Types;
using LanmeDex.Schedules;
using NorleRo.Classes;
using LanmeDex.DataSerializers;
using LanmeDex.Serialization;
using LanmeDex.Data;
using LanmeDex.Parameters;
using IxdaVel.Types;

namespace LanmeDex.Schedules;

/// <summary>
/// Models External sensor schedules, to match VHFSchedule
/// </summary>
/// <seealso cref="VHFSchedule"/>
public sealed class ExtSensorSchedule : VHFSchedule {
	/// <summary>
	/// Only the type differs, so external sensor data uses the VHF byte layout.
	/// </summary>
	public override VASScheduleType Type => VASScheduleType.ExtSensors;
}
