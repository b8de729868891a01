/*
 * ID generator whose counter is one static field shared by all instances.
 */
using NorleRo.Interfaces;

namespace DallaDex.FileIO;
public class FileIDGen : IDGenerator 
{
	protected override int id { get => _golablfileIDs; set => _golablfileIDs = value; }
	public FileIDGen() : base(_golablfileIDs) {}	
    static int _golablfileIDs = (int)0xFA00000;
}
