/*
 * Typed view of a 3-byte-ID separation record. It converts the no-contact time from seconds and
 * passes the 4-byte ID through unchanged.
 */
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Formatters;

namespace LanmeDex.Data;

public class SepData_3ByteID : DRANOVEXData<SepPageData_3ByteID>
{
    [Display("No Contact Time", "", "UTC time")]
    public DateTime NoContactTime => Date.FromSeconds(pageField.sep_no_contact_time);

    [Display("Separation ID", "", "Not received collar/id tag ID ")]
    public int MIT_ID => pageField.sep_id;
}
