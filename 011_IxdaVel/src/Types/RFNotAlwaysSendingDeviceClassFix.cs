/*
 * Converts between the device class and type bytes carried over RF and the device type enum. Each
 * enum value holds the class in its high byte and the type in its low byte. The two collar types
 * in NOT_SUPPORTED_RF_TYPES are excluded in both directions.
 */
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Types;
public sealed class RFNotAlwaysSendingDeviceClassFix
{
    private static readonly DRANOVEXDeviceType[] NOT_SUPPORTED_RF_TYPES = [DRANOVEXDeviceType.DRANOVEXVertexCollar2, DRANOVEXDeviceType.DRANOVEXVertexCollar3];
    public static DRANOVEXDeviceType GetType(byte deviceClass, byte deviceType)
    {
        // Excluded types are filtered out before matching, so a pair that would match one of them
        // falls through to UNDEFINED. For a member with value 0x0123, class 0x01 and type 0x23
        // return it.
        foreach (DRANOVEXDeviceType item in NorleRo.EnumHelpers.Enums.GetValues<DRANOVEXDeviceType>().Where(item => !NOT_SUPPORTED_RF_TYPES.Contains(item)))
        {
            // The class is compared with the high byte of the type and the device type with its
            // low byte.
            if (deviceClass == ((ushort)item >> 8) && deviceType == ((ushort)item & 0xFF))
            {
                return item;
            }
        }

        return DRANOVEXDeviceType.UNDEFINED;
    }

    public static ByteArray SetType(DRANOVEXDeviceType type, bool bootloaderFlag = false)
    {
        ByteList byteList = SetType(type);
        if (bootloaderFlag)
        {
            // Sets the top bit of the second byte and leaves its other bits unchanged.
            byteList[1] = (byte)(0x80 | byteList[1]);
        }

        return byteList;
    }

    private static ByteList SetType(DRANOVEXDeviceType type)
    {
        if (type == DRANOVEXDeviceType.UNDEFINED)
        {
            return new(2);
        }

        // Undefined and excluded types get no encoded value.
        if (NOT_SUPPORTED_RF_TYPES.Contains(type))
        {
            return new(2);
        }

        var typebytes = (ushort)type;
        // Three types send the low byte and then the high byte. The rest send only the low byte
        // with a zero second byte, so 0x0123 encodes as 23 01 or as 23 00.
        switch (type)
        {
            case DRANOVEXDeviceType.VASCCCollar:
            case DRANOVEXDeviceType.DRANOVEXVertexCollar1:
            case DRANOVEXDeviceType.DRANOVEXDriverStick:
                return [(byte)typebytes, (byte)(typebytes >> 8)];
            default:
                return [(byte)typebytes, 0];
        }
    }
}
