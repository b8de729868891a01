using LanmeDex.Data;
using LanmeDex.Schedules;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo.Classes;

using IxdaVel.Types;
using System;
using System.Collections.Generic;

namespace LanmeDex.Schedules;

public sealed class ScheduleSerializer {

	/// <summary>
	/// Each serializer is created once per type; GPS and satellite GPS share the GPS format.
	/// </summary>
	static Dictionary<VASScheduleType, System.Lazy<IScheduleSerializer>> mapping = new () {
		{VASScheduleType.GPS, 			new(new GPSSchedule())},
		{VASScheduleType.SatelliteGPS, 	new(new GPSSchedule())},
		{VASScheduleType.VHF, 			new(new VHFSchedule())},
		{VASScheduleType.Communication,	new(new CommSchedule())},
		{VASScheduleType.Camera, 		new(new CameraSchedule())},
		{VASScheduleType.ExtSensors,new(new ExtSensorSchedule())},
		{VASScheduleType.Proximity,		new(new ProximitySchedule())},
		{VASScheduleType.VirtualFenceSchedule,	new(new VFSchedule())}
	};

	/// <summary>
	/// Serializes a block of binary data into <see cref="DRANOVEXData"/>
	/// </summary>
	/// <param name="input">Binary data input</param>
	/// <param name="type">Interpretation of data input</param>
	public DRANOVEXData Deserialize(ByteArray input, VASScheduleType type, bool isUser) {
		// Unknown types throw instead of returning empty data.
		if (mapping.TryGetValue(type, out var impl))
			return (DRANOVEXData)impl.Value.DeserializeData(input);

		throw new LanmeDex.Serialization.SerializationException($"No data mapping found for {type} schedules");
	}

	/// <summary>
	/// Serializes a DRANOVEXData object to DRANOVEX schedule data.
	/// </summary>
	/// <param name="data">Interpretation of data, as well as target  DRANOVEX type</param>
	public ByteArray Serialize(DRANOVEXData data) {
		// Ignore serializing non schedule-objects
		if (data is not DRANOVEXSchedule schedule)
			return new ByteArray();
		
		if (mapping.TryGetValue(schedule.Type, out var impl))
			return impl.Value.SerializeData(schedule);
		
		throw new LanmeDex.Serialization.SerializationException($"No data mapping found for {schedule.Type} schedules");
	}
}
