/*
 * Delegate shapes that check one byte array or compare two, each returning a Failable.
 */
using IxdaVel.Driver;
using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework
{
    public delegate Failable ArrayCheckPredicate(ByteArray array);
    public delegate Failable ArrayComparePredicate(ByteArray argument, ByteArray array);
}
