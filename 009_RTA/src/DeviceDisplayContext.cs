using NorleRo.Types;

namespace RTA
{
    /// <summary>
    /// The view to show and the device it shows; without a device it shows the undefined one.
    /// </summary>
    public record DeviceDisplayContext(DisplayContext Context, IHasDeviceID Device)
    {
        public DeviceDisplayContext(DisplayContext context) : this(context, DeviceIdentifier.UNDEFINED) { }

        public static DeviceDisplayContext Empty => new(DisplayContext.NULL);
    }
}
