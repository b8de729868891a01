/*
 * Exception type that adds nothing to DeviceCommException; it passes the device identifier and
 * message straight to its base.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
	public class DataCommException : DeviceCommException
    {
		public DataCommException(IDeviceIdentifier Device, string message)
			: base( Device, message)
		{
		}
	}
}
