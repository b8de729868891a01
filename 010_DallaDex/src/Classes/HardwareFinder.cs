/*
 * Finds the single connected hardware item that matches a device identifier. GetComparer builds a
 * predicate from successive filters, and FindHardware applies it to the driver's connected list.
 * One match is returned as is; no match yields a not-found exception, and several yield an
 * exception listing them all. Identifiers that must connect skip the search and yield a
 * ProxyHardware instead.
 */
using DallaDex.Exceptions;
using IxdaVel.API;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Types;


namespace DallaDex.Classes
{
    public class HardwareFinder : ContentLibraryRuntime
    {
        public virtual Predicate<HardwareIdentifier> GetComparer(IDeviceIdentifier target)
        {
            return hardware =>
            {        
                // A concrete hardware identifier matches only on an equal communication
                // identifier, and no other field is checked.
                if (target is HardwareIdentifier identifier)
                    return identifier.CommIdentifier.Equals(hardware.CommIdentifier);

                // UNDEFINED on the target acts as a wildcard for the communication type.
                if (target.CommType != CommType.UNDEFINED && target.CommType != hardware.CommType)
                    return false;

                if (target.DeviceType.IsDefined() && hardware.DeviceType.IsDefined() && target.DeviceType != hardware.DeviceType)
                    return false;

                // When both sides are new boards, reaching this line means the device types agree
                // or one is undefined. So this returns true and the DeviceID check is skipped.
                if(target.IsNewBoard() && hardware.IsNewBoard())
                    return !hardware.DeviceType.IsDefined() || !target.DeviceType.IsDefined() || target.DeviceType == hardware.DeviceType;


                // A target DeviceID of 0 acts as a wildcard. For example, target 0 matches
                // hardware 17, while target 5 rejects it.
                if (target.DeviceID != 0 && hardware.DeviceID != target.DeviceID)
                    return false;

                return true;
            };
        }

        public virtual async Task<Failable<HardwareIdentifier>> FindHardware(IDeviceIdentifier identifier)
        {
            if (identifier.MustConnect())
            {
                return new ProxyHardware(identifier);
            }
            else
            {
                List<HardwareIdentifier>
                    connectedIdentifiers = await Runtime.Driver.GetConnectedHardware();

                var comparer = GetComparer(identifier);

                HardwareIdentifier[] result = connectedIdentifiers.WherePredicate(comparer).ToArray();

                return result.Length switch
                {
                    0 => new DeviceNotFoundException(identifier.SearchDeviceString() + " not found"),
                    1 => result[0],
                    _ => new Exception($"Multiple matching devices: " + string.Join(", ", result.Select(d => $"{d}")))
                };
            }
        }
    }
}
