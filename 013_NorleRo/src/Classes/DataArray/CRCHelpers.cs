/*
 * Declares an empty internal class with no members in the DataArray namespace.
 */
namespace NorleRo.Classes.DataArray
{
    class CRCHelpers
    {
    }
}
