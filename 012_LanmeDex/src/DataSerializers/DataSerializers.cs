/*
 * Declares a delegate shape that splits one byte array into a sequence of byte arrays.
 */
using ByteArray = NorleRo.Classes.ByteArray;

namespace LanmeDex.DataSerializers;

public delegate IEnumerable<ByteArray> DataBatcher(ByteArray byteArray);
