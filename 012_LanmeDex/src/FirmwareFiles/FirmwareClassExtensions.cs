/*
 * Splits a FirmwareClass value into its footer bytes, with the high byte as the class and the low
 * byte as the version, so 0x0d02 gives 0x0d and 0x02.
 */
using LanmeDex.FirmwareFiles;
using LanmeDex.Logging;
using NorleRo;
using NorleRo.Classes;


using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

using IxdaVel;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using NorleRo.Types;


using IxdaVel.Communication;


namespace LanmeDex.FirmwareFiles;

public static class FirmwareClassExtensions {
   public static byte GetFirmwareClass(this FirmwareClass self) => (byte)((int)self >> 8);
   public static byte GetFirmwareClassVersion(this FirmwareClass self) => (byte)((int)self & 0xFF);
}
