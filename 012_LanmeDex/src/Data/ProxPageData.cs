/*
 * Declares the shared empty base for proximity page layouts and the 8-byte record layout for
 * 2-byte tag IDs within 512-byte pages.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

public class ProxPageDataBase : ByteField
{
 
}

[PageSize(512)]
public class ProxPageData_2ByteID : ProxPageDataBase
{
	[BytePosition(0,3)]
	public int proximity_receive_time;
	[BytePosition(4,5)]
	public ushort tag_id;    
    [BytePosition(6)]
    public byte rssi_value;
    [BytePosition(7)]
    public byte tag_mortality_state;
}
