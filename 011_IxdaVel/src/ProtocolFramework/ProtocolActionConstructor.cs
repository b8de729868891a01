/*
 * Defers to an action made by a factory; the factory is called once in the constructor to copy the
 * name, then again on each Execute.
 */
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class ProtocolActionConstructor : ProtocolAction
{
    private readonly Getter<IProtocolAction> action;

    public ProtocolActionConstructor(Getter<IProtocolAction> action)
    {
        this.action = action;
        Name = action().Name;
    }

    public override Task<Failable> Execute(ICommHandle handle)
    {
        return action().Execute(handle);
    }
}
