/*
 * Parses, checks, builds and CRC-stamps firmware images laid out as an optional 128-byte header, a
 * payload and a trailing 32-byte footer. FirmwareArrayValidation screens size and footer first.
 * Validate then strips any header and writes a fresh CRC into the payload. The footer CRC covers
 * every byte but the last 16, and is stored at the start of those 16 bytes followed by its bitwise
 * inverse, both little-endian. Create goes the other way, stamping a footer onto a payload and
 * optionally prepending a header.
 */
using IxdaVel;
using IxdaVel.Communication;
using LanmeDex.DevCommands;
using LanmeDex.Logging;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace LanmeDex.FirmwareFiles;

public sealed class Firmware : DeviceFirmware, IHasName {
	private static readonly FirmwareClassValidation deviceValidation = new();

	public FirmwareFooter Footer {
		get;
		init;
	} = new();

	public IOptional<FirmwareHeader> Header {
		get;
		init;
	} = IOptional.Empty<FirmwareHeader>();

	public Validation IsValid { get; private set; } = true;
	private const int PROPER_FIRWMARE_SIZE = 512 * 960;

   public Firmware() : base(new ByteArray()){}

   public Firmware(ByteArray payload) : base(payload){}

   /// <summary>
   /// Prefers the footer's class name when it maps to a defined class other than Undefined, then
   /// falls back to the header's device model, and otherwise reports an unknown firmware.
   /// </summary>
   public string Name => 
      Footer.TryGetClass(out var ffClass) && ffClass != FirmwareClass.Undefined ?
         $"{ffClass}" : (Header.HasValue ? Header.Value.DeviceModel : "Unknown Firmware");

   public static ByteArray Create(ByteArray payload,FirmwareFooter footer, FirmwareHeader? header) {
      footer.Serialize();
      var edit = payload.Edit();
      
      // overwrite last bytes, as the serialized footer is 32 bytes long
      edit = edit.SetFromIndex(payload.Length - FirmwareFooter.Size, footer.Serialize());
      
      // cutt of local compiler garbage
      edit.SetFromIndex(payload.Length - 16, ByteList.Create(16, 0xFF).ToArray());
      // The header CRC uses the same rule as the footer and leaves out the last 16 bytes, so the
      // 0xFF tail does not affect it; the header then goes in front of the footed payload.
      if (header != null) {
         header.CRC = IgnoreLast16CompilerBytesCRC(edit);
         edit = header.Serialize().Edit().Add(edit);
      }


      return (ByteArray)edit;
   }
   

   public static Validation<Firmware> Validate(ByteArray array) {
      if (FirmwareArrayValidation.Validate(array, out var footer).Failed(out var msg)) {
			return (Validation<Firmware>)msg;
		}

      
      var _array = array;
      Optional<FirmwareHeader> header = new();
      // A header is only looked for when the length is not a multiple of 512, which matches the
      // 512k+128 sizes accepted by the array check.
      if (FirmwareHeader.HasFirmwareHeader(array, out var firmwareHeader, out var payload)) {
         _array = payload;
         header = firmwareHeader;



         // This check runs over the whole payload, unlike the footer CRC, and a mismatch only logs
         // a warning; the image is still accepted.
         if (header.Value.CRC != NorleRo.CRC.CRCAlgorithms.CalculateCRC(_array)) {
				Log.Warning(
					"Firmware contains an old legacy GPS+X header and the CRC field does not match its payload");
         }
      }
      
      

      Firmware fw = new(){
         Payload = _array,
         Footer = footer,
         Header = header
      };

      // fill in crc
      var crc = IgnoreLast16CompilerBytesCRC(_array);
      // The stored CRC pair in the payload bytes is replaced with a freshly computed one, so the
      // returned payload and CRC property agree whatever the file contained.
      EmbedCRCFooter(ref fw, crc);
      return (Validation<Firmware>)fw;
   }

   public static Validation<Firmware> ValidateFirmware(DRANOVEXDevice device, ByteArray Firmware) => deviceValidation.ValidateFirmware(device, Firmware);
      

   public static ByteArray EmbedCRCFooter(ByteArray data, out short CRC) {
      var footer = data.Edit();
      CRC = IgnoreLast16CompilerBytesCRC(footer);
      // Example: CRC 0x1234 gives an inverse of 0xEDCB, written as bytes 34 12 CB ED at offset
      // length-16.
      var notCRC = (short)(CRC ^ 0xFFFF);
      var stop = footer.Count - 16;
      footer.SetFromIndex(stop, CRC.ToByteArray(Endian.Little));
      footer.SetFromIndex(stop + 2, notCRC.ToByteArray(Endian.Little));
      return footer;
   }

   public static void EmbedCRCFooter(ref Firmware fw, short CRC) {
      var array = fw.Payload;
      var notCRC = (short)(CRC ^ 0xFFFF);
      var stop = array.Length - 16;
      if (stop < 0)
         return;
      var footer = array.Edit();
      footer.SetFromIndex(stop, CRC.ToByteArray(Endian.Little));
      footer.SetFromIndex(stop + 2, notCRC.ToByteArray(Endian.Little));
      fw.Payload = footer;
      fw.CRC = CRC;
   }

   public static short IgnoreLast16CompilerBytesCRC(ByteArray payload) {
	   // With 16 bytes or fewer there is nothing left to checksum, so 0 is returned.
	   if (payload.Length <= 16) 
			return 0;

		return NorleRo.CRC.CRCAlgorithms.CalculateCRC(payload.SkipLast(16));
   }
}


public class FirmwareArrayValidation {
   static System.Lazy<ByteFieldCtor> firmwareFooter = new(() => ByteField.CreateConstructor<FirmwareFooter>().Value);

   public static Validation Validate(ByteArray bytes, out FirmwareFooter footer) {
      footer = new();
      if (bytes.Length == 0)
			return "Firmware Array is empty";

      var firmwareSize = bytes.Length;
      // Sizes above 512 must be a multiple of 512 or 128 past one: 1024 and 1152 pass, while 512
      // and 1100 fail.
      if (firmwareSize <= 512 || (firmwareSize % 512 != 0 && firmwareSize % 512 != 128))
			return "Not a valid Firmware array";

		var Footer = firmwareFooter.Value.DeserializeByteField<FirmwareFooter>(bytes.Last(FirmwareFooter.Size), out var _);
      if (!Footer.Success) return "Not a valid Firmware array";

      footer = Footer.Value;
      try {
         var hasFF = footer._allFF.AllFF();
         var date = footer.Date;
         // The year is stored as an offset from 2000. The date is built even when the reserved
         // bytes are all 0xFF, so an impossible month or day ends in the parse error.
         var timestamp = new DateTime(2000 + date[0], date[1], date[2]);
         var dateValid = timestamp < DateTime.Now && timestamp > atLeastThisOld;
         if (!(hasFF || dateValid)) 
            return "Footer content error";
		} catch {
			return "Footer parse error";
		}
		return true;
   }

   private static DateTime atLeastThisOld { get; } = new(2000, 1, 1);
}
