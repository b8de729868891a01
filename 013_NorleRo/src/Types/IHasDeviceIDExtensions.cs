/*
 * Looks up a device in a sequence whose DeviceID equals the key's, via TryGet.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Types;

public static class IHasDeviceIDExtensions
{
	public static bool TryGetDevice<TDevice>(this IEnumerable<TDevice> self, IHasDeviceID key, out TDevice device) where TDevice : IDeviceIdentifier
	{
		return self.TryGet(dev => dev.DeviceID == key.DeviceID, out device);
	}
}
