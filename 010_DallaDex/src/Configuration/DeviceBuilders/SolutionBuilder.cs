/*
 * Composite builder over a collection of builders. CanBuild is true when any member accepts the
 * hardware, and BuildDevice delegates to the accepting member found by TryGet. With no such member
 * it returns a completed not-supported failure.
 */
using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public sealed class SolutionBuilder : EnumerableObject<IDeviceBuilder>, IDeviceBuilder
{
    public bool CanBuild(HardwareIdentifier id)
        => items.Where((builder) => builder.CanBuild(id)).Any();

    public Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess device)
        => items.TryGet((builder) => builder.CanBuild(device.Device), out IDeviceBuilder builder)
            ? builder.BuildDevice(device)
            : Task.FromResult(Failable.Error<DRANOVEXDevice>(new DeviceBuilderException($"{device} not supported")));

}
