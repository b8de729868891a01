/*
 * Builds every device that is neither a control nor a terminal device, then applies an optional
 * per-device configuration step. Config builders are registered through Add, and together with the
 * IEnumerable members this lets them be listed in a collection initializer. Once the base has
 * identified a device, the first registered builder whose CanConfig accepts its software ID
 * initializes it.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Types;
using System.Reactive.Linq;
using LanmeDex;

namespace DallaDex.Configuration.DeviceBuilders
{
	public class DataDeviceBuilder : TelemetryDeviceBuilder,
	   System.Collections.Generic.IEnumerable<IDeviceConfigBuilder>
	{
		List<IDeviceConfigBuilder> configurations = new();

		public void Add(IDeviceConfigBuilder configbuilder) => configurations.Add(configbuilder);

		public sealed override bool CanBuild(HardwareIdentifier driverID) => !driverID.IsControlDevice() && !driverID.IsTerminalDevice();

		protected sealed override Failable<LanmeDex.DRANOVEXDevice> buildDeviceAsync(HardwareIdentifier driver)
			=> base.buildDeviceAsync(driver);

		protected sealed override (bool overrideCurrentBehavior, Failable<DRANOVEXDevice>) ErrorHandler(HardwareIdentifier driver)
			=> base.ErrorHandler(driver);


		protected override Failable<LanmeDex.DRANOVEXDevice> furtherConfiguration(LanmeDex.DRANOVEXDevice device)
		{
			// Registration order decides which builder wins when several accept the same software
			// ID. When none accepts it, the identified device is returned unchanged.
			var configbuilder = configurations.Where((c) => c.CanConfig(device.SoftwareID)).FirstOrDefault();
			if (configbuilder == null)
				return device;
			return configbuilder.Initialize(device);
		}
			#region IEnumerable<IDeviceConfigBuilder> Members

		public IEnumerator<IDeviceConfigBuilder> GetEnumerator() => configurations.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		#endregion
	}
}
