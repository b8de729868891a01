/*
 * Lays out a 10-byte proximity record with a 3-byte tag ID and a padding byte at 9. The
 * reflection-access attribute keeps all its members available when the assembly is trimmed.
 */
using System.Diagnostics.CodeAnalysis;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

[SectorSize(64, 512, 0)]
[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)]
public class ProxPageData_3ByteID : ProxPageDataBase
{
	[BytePosition(0,3)]
	public int proximity_receive_time;
	[BytePosition(4,6)]
	public int tag_id;    
    [BytePosition(7)]
    public byte rssi_value;
    [BytePosition(8)]
    public byte tag_mortality_state;    
    [BytePosition(9)]
    public byte unused; 
}
