/*
 * Turns the raw bytes of a stick's info reply into a list of typed system parameters. Each packet
 * type first fills its byte-position fields from the reply through a field-layout constructor. It
 * then passes selected fields to addParameter in InfoPacket. That method decodes each field under
 * a parameter ID and keeps only the values that decode successfully.
 */
using System;
using LanmeDex.Parameters;
using LanmeDex.Serialization;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Types;

namespace LanmeDex.Data
{
    public class BLEStickInfoPacket : InfoPacket
    {
        [BytePositionAttribute(0, 3)] public ByteArray DeviceID;
        [BytePositionAttribute(4, 7)] public ByteArray BoardType;
        [BytePositionAttribute(26, 28)] public ByteArray FWVersion;
        [BytePositionAttribute(40, 42)] public ByteArray BLVersion;


        /// <summary>
        /// The field-layout constructor for this class is built once and shared by every call to
        /// Create.
        /// </summary>
        static System.Lazy<ByteFieldCtor> serializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<BLEStickInfoPacket>().Value);
        
        public static BLEStickInfoPacket Create(ByteArray array)
        {
            var data = new BLEStickInfoPacket();
            // Setter has to run first, because the addParameter calls below read the fields it
            // fills.
            serializer.Value.Setter(array, data);

            // Each field that fails to decode is dropped by addParameter, so the resulting list
            // may hold fewer than four parameters.
            data.addParameter(ParameterTable.SYSTEM._03_PCB_Type, data.BoardType);
            data.addParameter(ParameterTable.SYSTEM._08_Firmware_Version, data.FWVersion);
            data.addParameter(ParameterTable.SYSTEM._07_Bootloader_Version, data.BLVersion);
            data.addParameter(ParameterTable.SYSTEM._04_Device_ID, data.DeviceID);

            return data;
        }
    }

    public class InfoPacket : ByteField
    {
        /// <summary>
        /// The list is created with false, so a packet's parameters always form a factory
        /// (non-user) list.
        /// </summary>
        public ParameterList ParameterList { get; }= new ParameterList(false);

        static ParameterSerializer serializer = new ParameterSerializer();


        /// <summary>
        /// Decodes value as the parameter with param's ID and adds it only on success. Failures are
        /// ignored, and a repeated ID replaces the earlier entry.
        /// </summary>
        protected void addParameter(Parameter param, ByteArray value)
        {
            if (serializer.Deserialize(param.ID, value).IsSuccess(out var p))
                ParameterList.Add(p);
        }
    }

    public class RFStickInfoPacket : InfoPacket
    {

        [BytePositionAttribute(5, 7)] public ByteArray BoardType;
        [BytePositionAttribute(26, 28)] public ByteArray FWVersion;
        [BytePositionAttribute(40, 42)] public ByteArray BLVersion;
      
        static System.Lazy<ByteFieldCtor> serializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<RFStickInfoPacket>().Value);

        public static RFStickInfoPacket Create(ByteArray data)
        {
            var result = new RFStickInfoPacket();

            serializer.Value.Setter(data, result);

            // The board type bytes are decoded as a version and paired with the WVT device type.
            // Both the PCB type parameter and the firmware version parameter are then encoded from
            // that single PCBType, through the PCB encoder and its Intermediate encoder.
            var pcb = new Types.ParamType.PCB();
            var version = new Types.ParamType.Version();
            var dev = new PCBType(DRANOVEXDeviceType.WVT, version.Decode(result.BoardType));
            result.addParameter(ParameterTable.SYSTEM._03_PCB_Type, pcb.Encode(dev));
            result.addParameter(ParameterTable.SYSTEM._08_Firmware_Version, pcb.Intermediate.Encode(dev));
            result.addParameter(ParameterTable.SYSTEM._07_Bootloader_Version, result.BLVersion);

            return result;
        }
    }
}
