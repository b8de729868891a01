using LanmeDex.Schedules;

namespace LanmeDex.Schedules;

/// <summary>
/// Models proximity schedules, backed by respective serializers for headers and rules.
/// </summary>
public sealed class ProximitySchedule : ScheduleSerializer<ModelFields.Header, ModelFields.RuleHeader, ModelFields.Rule> {
	public override IxdaVel.Types.VASScheduleType Type => IxdaVel.Types.VASScheduleType.Proximity;
}
