using NorleRo.Extensions;
using NorleRo.Linq;

namespace NorleRo.CRC;
using NorleRo.Classes;

/*
A CRCCheck can check and trim anything that has special encoding bits at the end
These look like [data + crcbits], where crcbits are a function on data
*/

// We check if the data matches the code, fine
// We return if it succeeded, and the data without the codes at the end, ready to be processed.
public delegate (bool ,ByteArray) CRCCheck(ByteArray input);
