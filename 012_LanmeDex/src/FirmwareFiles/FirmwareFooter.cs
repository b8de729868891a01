/*
 * Defines the 32-byte firmware footer and the optional 128-byte header as byte fields, with
 * helpers that read the footer's class, date and version. The footer's class and version bytes
 * combine into a FirmwareClass value. The date holds the year minus 2000, the month and the day. A
 * header is recognised only on arrays whose length is not a multiple of 512.
 */
using System;
using LanmeDex.Types.Attributes;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Attributes;
using NorleRo.EnumHelpers;
using System.Linq;

namespace LanmeDex.FirmwareFiles;

[Wiki("http://techwiki.example/index.php/TechWiki:Firmware/Bootloader_Version_Section")]
public class FirmwareFooter : ByteField {
	public static int Size = 32;
   
   [BytePosition(0)] public byte FirmwareClass;
   [BytePosition(1)] public byte FirmwareVersion;
   [BytePosition(2, 4)] public ByteArray Date;
   [BytePosition(5, 7)] public ByteArray Version;
   [BytePosition(8, 15)] public string Description;
   [BytePosition(16, 17)] public short CRC;
   [BytePosition(18, 19)] public short InvertedCRC ;
   /// <summary>
   /// Twelve 0xFF bytes by default; FirmwareArrayValidation accepts a footer whose reserved bytes
   /// are all 0xFF even without a plausible date.
   /// </summary>
   [BytePosition(20, 31), Reserved] public ByteArray _allFF = new ByteList(0).Pad(12, 0xFF);
}


public static class FirmwareFooterExtensions {
	public static DateOnly Date(this Firmware self) {
		return self.Footer.Date.ToDateOnly();
	}
	public static VersionNumber Version(this Firmware self) {
      var version = self.Footer.Version;
		return new(version[0], version[1], version[2]);
   }
   public static bool IsClass(this FirmwareFooter self, FirmwareClass firmware) {
      var V_fw = (short)firmware;
      // Compares the class byte with the high byte and the version byte with the low four bits of
      // the enum value, so TrapTransmitterTT5 (0x0d03) matches class 0x0d, version 0x03.
      return self.FirmwareClass == (V_fw >> 8) && self.FirmwareVersion == (V_fw & 0x000F);
   }

   public static bool TryGetClass(this FirmwareFooter self, out FirmwareClass firmware) {
      // Example: class 0x07 and version 0x03 give 0x0703, which is ExternalSensorV3; a pair that
      // names no member returns false.
      return Enums.TryGetValue(self.FirmwareClass << 8 | self.FirmwareVersion, out firmware);
   }
}

public static class FirmwareFooterEditExtensions {
   public static void SetDate(this FirmwareFooter self, DateTime Date) => self.Date = ByteArray.Create(Date.Year - 2000, Date.Month, Date.Day);
   public static void SetVersion(FirmwareFooter self, VersionNumber version) => self.Version = ByteArray.Create(version.Major, version.Minor, version.Bug);
}


/// <summary>
/// The field counts add up to 128 bytes: 32 + 32 + 3 + 16 + 4 + 39 + 2.
/// </summary>
[FieldSize(128)]
public class FirmwareHeader : ByteField {
   private static ByteFieldCtor ctor = CreateConstructor<FirmwareHeader>();
   
   [ByteCount(32, Endian.Little)]
   public string DeviceModel;
   [ByteCount(32, Endian.Little)]
   public string FileType;
   [ByteCount(3, Endian.Little)]
   public ByteArray Version;
   [ByteCount(16, Endian.Little)]
   public string Description;
   [ByteCount(4, Endian.Little)]
   public Int32 Adress;
   [ByteCount(39, Endian.Little), Reserved]
   public ByteArray _reserved;
   [ByteCount(2, Endian.Little)]
   public Int16 CRC;

   internal static bool HasFirmwareHeader(ByteArray array, out FirmwareHeader header, out ByteArray payload) {
      payload = new();
      header = new();
      if (array.Length % 512 == 0) return false;
      ctor.Setter(array, header);
      if (headerIsValid(header)) {
         payload = array.Skip(ctor.ItemLength);
         return true;
      }
      return false;
   }
   static bool headerIsValid(FirmwareHeader header) => header.FileType == "Firmware";
}

public static class FirmwareHeaderEditExtensions {
   public static void SetVersion(this FirmwareHeader self, VersionNumber version) { }
}
