/*
 * Contract pairing a check of a byte count with taking that many bytes as a ByteArray.
 */
namespace NorleRo.Classes;

public interface IArrayEnumerator
{
    bool CanTake(int byteCount);
    ByteArray Take(int byteCount);
   
  
}
