using LanmeDex.Schedules;

namespace LanmeDex.Schedules;

/// <summary>
/// Models Virtual Fence schedules, backed by respective serializers for headers and rules.
/// </summary>
public sealed class VFSchedule : ScheduleSerializer<ModelFields.Header, ModelFields.RuleHeader, ModelFields.Rule> {
	public override IxdaVel.Types.VASScheduleType Type => IxdaVel.Types.VASScheduleType.VirtualFenceSchedule;
}
