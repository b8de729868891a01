/*
 * Serializes the firmware erase device command once, when an instance is created, and keeps the
 * resulting bytes in a private field.
 */
using DallaDex.Processing;
using IxdaVel.Communication;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class CollarFirmwareAccess
    {
        ByteArray EreaseFirmwareCommand = DeviceCommands.Firmware.EreaseFirmware.Serialize();

    }
}
