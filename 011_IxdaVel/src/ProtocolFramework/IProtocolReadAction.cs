/*
 * Step that can also return the bytes it produced as a failable result.
 */
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public interface IProtocolReadAction : IProtocolAction
{
    Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle);
}
