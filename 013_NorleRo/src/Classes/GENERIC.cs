/*
 * Declares an empty class with no members.
 */
namespace NorleRo.Classes;
public class GENERIC
{
}
