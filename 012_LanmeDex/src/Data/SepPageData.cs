/*
 * Defines the separation page base, which carries the 512-byte page size, and the 6-byte record
 * layout for 2-byte IDs.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

[PageSize(512)]
public class SepPageDataBase : ByteField
{
}

public class SepPageData_2ByteID : SepPageDataBase
{
    [BytePosition(0,3)]
    public int sep_no_contact_time;
    [BytePosition(4,5)]
    public short sep_id;
}
