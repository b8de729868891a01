/*
 * Declares the contract for an object to turn itself into a byte array.
 */
using ByteArray = NorleRo.Classes.ByteArray;

namespace LanmeDex.Data;
public interface ISerializable
{
    ByteArray Serialize();
}
