using System.Security;
using System.Buffers.Binary;
using NorleRo.Classes;

namespace NorleRo.CRC;

/// <summary>
/// CyclicReductanceCode - error checking
/// </summary>
public delegate short CRCAlgorithm(ByteArray input);
