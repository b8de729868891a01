using LanmeDex.Schedules;
using NorleRo.Attributes;

namespace LanmeDex.Schedules;

[Wiki("http://techwiki.example/index.php/TechWiki:Communication_Schedule")]
/// <summary>
/// Models communication schedules, backed by respective serializers for headers and rules.
/// </summary>
public sealed class CommSchedule : ScheduleSerializer<ModelFields.Header, ModelFields.RuleHeader, ModelFields.Rule> {
	public override IxdaVel.Types.VASScheduleType Type => IxdaVel.Types.VASScheduleType.Communication;
}
