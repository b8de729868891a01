/*
 * Combines several device builders into one. A device counts as buildable if any member can build
 * it, and BuildDevice hands the request to a member that accepts the ID.
 */
using System.Linq;
using System.Threading.Tasks;
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
	internal class DeviceBuilderComposite : ReadOnlyCompositeObject<IDeviceBuilder>, IDeviceBuilder
	{
		public bool CanBuild(HardwareIdentifier id) => items.Any((builder) => builder.CanBuild(id));
			
		public Task<Failable<DRANOVEXDevice>> BuildDevice(HardwareIdentifier driverID)
			=> items.TryGet((builder) => builder.CanBuild(driverID), out var builder) ?
			builder.BuildDevice(driverID) : Task.FromResult<Failable<DRANOVEXDevice>>( Failable.Error<DRANOVEXDevice>(new DeviceBuilderException( $"{driverID} not supported")));
	}
}
