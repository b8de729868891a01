/*
 * Typed view of a 2-byte-ID separation record. The short sep_id widens to int with sign extension,
 * so 0xFFFF reads as -1.
 */
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Formatters;

namespace LanmeDex.Data;

public class SepData_2ByteID : DRANOVEXData<SepPageData_2ByteID>
{
    [Display("No Contact Time", "", "UTC time")]
    public DateTime NoContactTime => Date.FromSeconds(pageField.sep_no_contact_time);

    [Display("Separation ID", "", "Not received collar/id tag ID ")]
    public int MIT_ID => pageField.sep_id;
}
