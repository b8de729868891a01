/*
 * Device contract with a type and numeric ID; the nested impl is an init-only implementation whose
 * ID comes from GetID.
 */
using NorleRo.Interfaces;

namespace NorleRo.Types;
public interface IDevice : IHasID, IHasDeviceID
{
    DRANOVEXDeviceType DeviceType { get; }

    public class impl : IDevice
    {
        public DRANOVEXDeviceType DeviceType { get; init; }
        public uint DeviceID { get; init; }
        public int ID => this.GetID();
    }
}
