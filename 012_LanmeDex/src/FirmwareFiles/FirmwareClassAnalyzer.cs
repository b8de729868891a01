/*
 * Turns the qualifier attributes of each FirmwareClass member into a FirmwareClassInfo, which
 * FirmwareClassValidation uses to pick a class for a device. The same data is also rendered as a
 * documentation table. When the attributes give no PCB version, one is taken from a trailing 'v'
 * or 'V' plus digit in the member name.
 */
using System.Runtime.CompilerServices;
using LanmeDex.Qualifiers;
using NorleRo;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.StringFormating;
using NorleRo.Types;

namespace LanmeDex.FirmwareFiles;
/// <summary>
/// Pairs a class with the qualifier a device must satisfy to use it.
/// </summary>
public record FirmwareClassInfo(FirmwareClass Class, DeviceQualifier Qualifier);

public sealed class FirmwareClassAnalyzer : NorleRo.Interfaces.IAnalyzer<FirmwareClassInfo[]>, NorleRo.Interfaces.IDocumentation
{
   /// <summary>
   /// Returns one entry per FirmwareClass except Undefined, in enum order. Class lookup takes the
   /// first qualifying entry, so this order decides which class wins when several match.
   /// </summary>
   public static FirmwareClassInfo[] Analyze() {
      List<FirmwareClassInfo> results = new();
      var fwClasses = Enums.GetValues<FirmwareClass>().Where(c => c != FirmwareClass.Undefined);
      foreach (var fwClass in fwClasses) {
         results.Add(new (fwClass, extractQualifier(fwClass)));
      }

      return results.ToArray();
   }

   static DeviceQualifier extractQualifier(FirmwareClass fwClass) {
      var attributes = fwClass.GetCustomAttributes().SelectType<DeviceQualifierAttribute>();
      if (attributes.Any()) {
         var qualifier = attributes.ConvertToQualifier();

         // Examples: SolexV1 yields PCB major 1, while TrapTransmitterTT3 ends in 'T3' and gets no
         // version. Only one trailing digit is read, so a name ending in V10 gets none.
         if (!qualifier.TryGetInner(out DeviceQualifier.PCBVersion[] _)) {
            var name = $"{fwClass}";
            // parse pcb version from last characters
            if (name[^2] == 'v' || name[^2] == 'V') {
               if (int.TryParse(name[^1].ToString(), out var major)) {
                  return new DeviceQualifier.Composite.AND {Qualifiers = new DeviceQualifier[] {qualifier, new DeviceQualifier.PCBVersion {Major=major}}};
               }
            }
         }

         return qualifier;
      }
      // Fallback for a member with no qualifier attributes; what a default DeviceType qualifier
      // matches is decided by that type.
      return new DeviceQualifier.DeviceType();

   }


   [WikiAttribute("http://techwiki.example/index.php/TechWiki:Firmware_Classes#Firmware_Classes_and_Versions")]
   public static string PrintDocumentation() {
      var fwClasses = Analyze();

      return string.Join("\n", new List<string>() {
         $"Firmware Binaries carry a firmware class byte indicating what hardware is compatible\n",
         $"The byte is encoded in the last {FirmwareFooter.Size} Bytes footer of a firmware binary. The current binary footer is encoded as such: ",
         ByteField.PrintTypeDocumentation(typeof(FirmwareFooter)),
         "\n",
         $"Following classes are known:",
         AsciiTableExtensions.PrintTable<FirmwareClassInfo>(row => {
            // Splits the enum value into the two footer bytes, so 0x0702 becomes 0x07 and 0x02.
            var FWClass = (FirmwareClassExtensions.GetFirmwareClass(row.Class));
            var fwVersion = (FirmwareClassExtensions.GetFirmwareClassVersion(row.Class));
            return new[] {
               $"0x{FWClass:X2}",
               $"0x{fwVersion:X2}",
               row.Qualifier.TryGetInner(out DeviceQualifier.PCBVersion[] pcbs)
                  ? string.Join(",", pcbs.Select(f => $"V{f.Major}"))
                  : ("V1"),
               row.Qualifier.TryGetInner(out DeviceQualifier.DeviceType[] fwTypes)  
                  ? string.Join(",", fwTypes.Select(d => DeviceTypeQuery.Friendly(d.AllowedTypes)))
                  : "",
            };
         }, new[] { "FWClass", "FWVersion", "PCB Major", "Devices" }, fwClasses),
      });
   }
}
