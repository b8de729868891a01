/*
 * Starts schedule reads on a device as tracked tasks. Each method builds a ScheduleAccess function
 * for the schedule type and the user or factory target, then hands it to StartTask with a readable
 * label and the method name.
 */
using LanmeDex.Data;
using DallaDex.Processing;
using IxdaVel.Communication;
using static LanmeDex.DeviceConfiguration.DataMap;
using static LanmeDex.DeviceConfiguration.DataRules;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using System.Reactive.Linq;
using NorleRo.Linq;
using Serilog;
using IxdaVel.API;
using DallaDex.Configuration;
using DallaDex.Data;

namespace DallaDex.Communication;
/// <summary>
/// Pairs a parameter list with the device it belongs to.
/// </summary>
public record DeviceParameterList (IDeviceIdentifier Owner, ParameterList List);


public class ScheduleAccessTask : DeviceAccessControl
{
    private ScheduleAccess scheduleAccess = new ScheduleAccess();
    public ICompletable<ByteArray> ReadRawSchedule (IDeviceIdentifier id, IxdaVel.Types.VASScheduleType type, bool IsUser)
    {
        // Here IsUser only picks the label; the same flag is also passed to ScheduleAccess to
        // choose the schedule.
        var targetString = (IsUser) ? "User" : "Factory";
        return StartTask(id, scheduleAccess.ReadSchedule(type, IsUser), $"Read {type} {targetString} Schedule", nameof(ReadRawSchedule));
    }
    public ICompletable<ByteArray> WriteSchedule (IDeviceIdentifier id, IxdaVel.Types.VASScheduleType type, bool IsUser)
    {
        var targetString = (IsUser) ? "User" : "Factory";
        return StartTask(id, scheduleAccess.ReadSchedule(type, IsUser), $"Read {type} {targetString} Schedule", nameof(WriteSchedule));
    }

}
