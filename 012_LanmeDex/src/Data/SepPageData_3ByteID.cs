/*
 * Separation record layout whose ID field spans four bytes, 4 through 7.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

public class SepPageData_3ByteID : SepPageDataBase
{
    [BytePosition(0,3)]
    public int sep_no_contact_time;
    [BytePosition(4,7)]
    public int  sep_id;
}
