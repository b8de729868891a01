/*
 * Checks that a firmware image parses. When StrictValidation is on, it also checks that the footer
 * class matches the first class whose qualifier the device's software identifier satisfies.
 */
using NorleRo;
using NorleRo.Classes;
using NorleRo.Generics;

namespace LanmeDex.FirmwareFiles;


public class FirmwareClassValidation {
   public static bool StrictValidation { get; set;} //if true, checks if the firmware fits the device


   /// <summary>
   /// Built on first use and then reused by every lookup on this instance.
   /// </summary>
   System.Lazy<FirmwareClassInfo[]> firmwareClasses = new(FirmwareClassAnalyzer.Analyze);


   public Validation<FirmwareClass> GetFirmwareClass(DRANOVEXDevice device) {
      var pcbMajor = device.SoftwareIdentifier.PCB.Version.Major;
      foreach (var info in firmwareClasses.Value) {
         if (info.Qualifier.IsQualified(device.SoftwareIdentifier))
            return info.Class;
      } 
      //nothing found
      return $"{device.SoftwareIdentifier} has no associated Firmware class";
   }


   public Validation<Firmware> ValidateFirmware(DRANOVEXDevice device, ByteArray bytes) {
      //1. can parse file at all.
		var validation = Firmware.Validate(bytes);
		if (validation.Failed(out var msg)) {
			return (Validation<Firmware>)msg;
		}
		//2. must fit device. 
		if (StrictValidation) {
			var validClass = GetFirmwareClass(device);
			if (validClass.Failed(out msg)) {
				return (Validation<Firmware>)msg;
			}
			var footer_class = validation.Value.Footer;
			// A footer byte pair that maps to no enum member fails with the no-footer message,
			// while one that maps to Undefined is rejected separately.
			if (footer_class.TryGetClass(out var fwClass) ) {
				if (fwClass == FirmwareClass.Undefined) {
					return "Invalid firmware footer";
				}
				if (fwClass != validClass.Value) {
					return $"Invalid Firmware {fwClass}, expected {validClass.Value}";
				}
			} else {
				return "Firmware has no footer information";
			}
		}
      return validation;
   }
}
