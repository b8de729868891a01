/*
 * Wraps an existing device identifier in a copy that also carries a LinkSourceID. Every instance
 * takes its LinkSourceID from one static IDGenerator shared by all instances.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class LinkedDeviceIdentifer : DeviceIdentifier
    {
        static IDGenerator idGen = new IDGenerator(1);
        public int LinkSourceID { get; } = idGen.Next;

        public LinkedDeviceIdentifer(IDeviceIdentifier identifier) : base(identifier)
        {
        }
    }

    public static class LinkedDeviceIdentiferExtensions
    {
        public static IDeviceIdentifier CreatedLinkedIdentifer(this IDeviceIdentifier self) => new LinkedDeviceIdentifer(self);
    }
}
