using LanmeDex.Schedules;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Classes;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.DataSerializers;
using IxdaVel.Types;

namespace LanmeDex.Schedules;

[Wiki("http://techwiki.example/index.php/TechWiki:GPS_Schedule")]
/// <summary>
/// Models GPS schedules, backed by respective serializers for headers and rules.
/// </summary>
public sealed class GPSSchedule : DRANOVEXSchedule {

	public override VASScheduleType Type => VASScheduleType.GPS;

	/// <summary>
	/// Reads and writes the GPS schedule header.
	/// </summary>
	static ScheduleHeaderSerializer<ModelFields.GPSFields.Header> headerSerializer = new();

	/// <summary>
	/// Defines the 'skipCount' rule format that extends <see cref="ScheduleFields.GPS.RuleHeaderSkipCount"/>
	/// </summary>
	static ScheduleRuleSerializer<ModelFields.GPSFields.RuleHeaderSkipCount, ModelFields.Rule> skipCountSerializer = new();

	/// <summary>
	/// Defines the 'no skipCount'rule format that extends <see cref="ScheduleFields.RuleHeader"/>
	/// </summary>
	static ScheduleRuleSerializer<ModelFields.RuleHeader, ModelFields.Rule> noSkipCountSerializer = new();

	public override Validation<DRANOVEXData> DeserializeData(ByteArray input) {
		// The header flag chooses which rule format the rest of the data is read with.
		var header = headerSerializer.CheckHeader(input, out var data);
		
		if (header.Failed(out var reason))
			return reason;

		return new GPSSchedule() {
			Rules = header.Value.HasSkipCount ? 
					skipCountSerializer.Deserialize(data) :
					noSkipCountSerializer.Deserialize(data)
		};
	}

	public override ByteArray SerializeData(DRANOVEXData data) {
		// Ignore serializing non schedule-objects
		if (data is not DRANOVEXSchedule schedule)
			return new ByteArray();

		// If any one rule has a skip count, all rules are written in the skip count format, with 0
		// for the others.
		var hasSkipCount = schedule.Rules.Any(r => r.SkipCount.HasValue);
		var ruleData = hasSkipCount ? 
			skipCountSerializer.Serialize(schedule.Rules) :
			noSkipCountSerializer.Serialize(schedule.Rules);

		return headerSerializer.WithHeader(ruleData, hasSkipCount);
	}
}
