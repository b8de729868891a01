/*
 * Runs the child steps in order against one handle and stops at the first failure, which it turns
 * into a ProtocolExecuteException naming the failed step. Before each step it checks the cancel
 * predicate. It also hands that predicate to nested composites, so one cancel source governs the
 * whole tree. Cancellation results pass through unwrapped, and failures already wrapped by an
 * inner composite are not wrapped again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo;
using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

[DebuggerDisplay("{Name} [{items.Count} steps]")]
public class ProtocolActionComposite: CompositeObject<IProtocolAction>, IProtocolAction
{
    public static bool DebugLog { get; set; } = false;
    public List<string> Steps => items.Select(item => item.Name).ToList();
    public string Name { get; set; } = "";
    public ProtocolActionComposite() : base()
    {
    }

    public Predicate IsCanceled { get; set; } = () => false;

    public virtual async Task<Failable> Execute(ICommHandle handle)
    {
        if (Name == "")
        {
            // An unnamed composite takes the current shared scope name on its first run.
            Name = IProtocolAction.Scope;
        }

        using var _ = Trace.StartActivity(handle, this);
        var result = Failable.Ok();
        IProtocolAction currentStep = null!;
        foreach (var action in items)
        {
            currentStep = action;
            if (IsCanceled())
            {
                return new OperationCanceledException("Operation has been canceled by user.");
            }
            if (action is ProtocolActionComposite custom)
            {
                custom.IsCanceled = IsCanceled;
            }
            result = await action.Execute(handle);
            if (!result.Success) break;
        }

        // With no children the loop never runs and the result is the initial success.
        return result.Failed && result.Exception is OperationCanceledException
                   ? result
                   : result.Failed
                     && result.Exception is not ProtocolExecuteException
                     && currentStep is { }
                         ? new ProtocolExecuteException(currentStep, result.Exception)
                         : result;
    }
}
