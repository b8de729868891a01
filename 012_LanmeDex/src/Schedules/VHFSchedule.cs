/*
 * Binds the VHF schedule type to the generic schedule serializer with the plain header, rule
 * header and value-less sequence rows, so sequences carry only offset and duration.
 * ExtSensorSchedule reuses this layout by overriding Type.
 */
using NorleRo.Attributes;
using LanmeDex.Types;
using LanmeDex.Schedules;
using NorleRo.Classes;
using Time = LanmeDex.Types.Time;
using LanmeDex.DataSerializers;
using LanmeDex.Serialization;
using LanmeDex.Data;
using System;
using LanmeDex.Parameters;
using NorleRo.SystemClassExtensions;
using IxdaVel.Types;
using BitMask = NorleRo.SystemClassExtensions.BitMask;

namespace LanmeDex.Schedules;

[Wiki("http://techwiki.example/index.php/TechWiki:VHF_Schedule")]
/// <summary>
/// Models VHF schedules, backed by respective serializers for headers and rules.
/// </summary>
public class VHFSchedule : ScheduleSerializer<ModelFields.Header, ModelFields.RuleHeader, ModelFields.RuleNoValue> {
	public override VASScheduleType Type => VASScheduleType.VHF;
}
