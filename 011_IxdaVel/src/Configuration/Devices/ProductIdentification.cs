/*
 * Maps USB vendor and product IDs, driver hardware IDs and device IDs to product enum members. All
 * lookups use one table built from the PortIDAttribute on every member. Lookups by formatted text
 * compare against the port name, while GetProductIdentifier compares the parsed product number
 * instead.
 */
using IxdaVel.Configuration.Devices;

using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace IxdaVel.Configuration.Devices;
public static class ProductIdentification
{
    public const string CONTROLLER_VID = "0403";
    public const string USB_DEVICE_VID = "274E";

    public static bool IsSynenexProduct(uint vendorID, uint productID, out DRANOVEXProduct product)
    {
        // X4 gives four upper-case hex digits, so vendor 0x274E and product 0x105 become
        // VID_274E&PID_0105, the same form the attributes produce.
        string identifier = $"VID_{vendorID:X4}&PID_{productID:X4}";
        if (productMap.Value.TryGet(v => v.id == identifier, out var known))
        {
            product = known.value;
            return true;
        }
        // The same IDs are also tried with vendor and product swapped.
        identifier = $"VID_{productID:X4}&PID_{vendorID:X4}";
        if (productMap.Value.TryGet(v => v.id == identifier, out known))
        {
            product = known.value;
            return true;
        }
        // VertexCollar is only a placeholder here; callers must check the return value.
        product = DRANOVEXProduct.VertexCollar;
        return false;
    }

    public static DRANOVEXProduct? GetProductIdentifier(CommIdentifier identifierProduct)
    {
        // Only the product number is compared, never the vendor. The vendor ID is then tried
        // against the product numbers as a second chance.
        if (productMap.Value.TryGet(v => v.parsed == (short)identifierProduct.ProductID, out var known))
        {
            return known.value;
        }
        else if (productMap.Value.TryGet(v => v.parsed == (short)identifierProduct.VendorID, out known))
        {
            return known.value;
        }
        else return null;
    }

    public static bool IsSynenexProduct(this PortIdentifier self, out DRANOVEXProduct product)
        => IsSynenexProduct(self.VendorID, self.ProductID, out product);

    public static bool IsFTDI(this DRANOVEXProduct self) => self is
                DRANOVEXProduct.ReleaseTransmitterController
            or DRANOVEXProduct.HandheldTerminalController
            or DRANOVEXProduct.LinkManager
            or DRANOVEXProduct.RemoteStick
            or DRANOVEXProduct.BluetoothStick;

    /// <summary>
    /// Built on first use. Any enum member without a PortIDAttribute makes that first use throw.
    /// </summary>
    private readonly static NorleRo.Classes.Lazy<port[]> productMap = new(() => NorleRo.EnumHelpers.Enums.GetValues<DRANOVEXProduct>()
        .Select(v => v.TryGetAttribute<DRANOVEXPort.PortIDAttribute, DRANOVEXProduct>(out var attribute)
        ? new port(attribute.PortName, v, attribute.Product)
        : throw new Exception($"{v} has no PortID")).ToArray());

    private record port(string id, DRANOVEXProduct value, short parsed);

    public static Validation<DRANOVEXProduct> ValidateProduct(this HelperTypes.SystemManagement.Device device)
    {
        // The port name must appear in the device ID text as a case-sensitive substring. Otherwise
        // the returned string becomes the validation error.
        if (productMap.Value.TryGet(v => device.DeviceID.Contains(v.id), out var known))
        {
            return known.value;
        }
        else return $"connected device ({device}) could not be identified ";
    }

    public static Validation<DRANOVEXProduct> GetCompatibleProduct(this HelperTypes.SystemManagement.Driver driver)
    {
        // Uses the same substring rule as ValidateProduct, applied to the driver's hardware ID.
        if (productMap.Value.TryGet(v => driver.HardWareID.Contains(v.id), out var known))
        {
            return known.value;
        }
        else return $"driver ({driver}) has no compatible device match";
    }
}
