/*
 * Adds no members; all behavior comes from its read-only composite base over NodeStruct.
 */
using NorleRo.Classes;

namespace NorleRo.Structures
{
    public class TreeCreator : ReadOnlyCompositeObject<NodeStruct> { }
}
