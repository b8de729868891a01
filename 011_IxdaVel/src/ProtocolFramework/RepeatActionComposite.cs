/*
 * Reruns all child steps as a block until a step fails or the break predicate returns true. The
 * predicate is checked only after each full pass, so the steps always run at least once.
 */
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo;
using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class RepeatActionComposite : ProtocolActionComposite
{
    private readonly Predicate breakCondition;

    public RepeatActionComposite(Predicate breakCondition)
    {
        this.breakCondition = breakCondition;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        if (Name == "")
        {
            Name = IProtocolAction.Scope;
        }

        using var _ = Trace.StartActivity(handle, this);
        Failable result;
        do
        {
            result = await base.Execute(handle);
        } while (result.Success && !breakCondition());

        return result;
    }
}
