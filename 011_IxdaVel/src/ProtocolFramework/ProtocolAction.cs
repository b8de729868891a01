/*
 * Base for leaf steps: subclasses supply Execute; Name starts empty and is what the debugger
 * shows.
 */
using System.Diagnostics;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.Interfaces;

namespace IxdaVel.ProtocolFramework;

[DebuggerDisplay("{Name}")]
public abstract class ProtocolAction : IProtocolAction
{
    public abstract Task<Failable> Execute(ICommHandle handle);

    public string Name { get; set; } = "";
}
