/*
 * Byte order choices; Big has value 0, so default(Endian) is Big.
 */
namespace NorleRo.Classes;

public enum Endian
{
    Big = 0,
    Little,
}
