/*
 * Multi-purpose step whose behavior depends on the constructor used. Execute checks, in this
 * order: a wrapped action, which is run with its result kept in LastResult while success is always
 * reported; a result delegate, whose result is returned as is; then either the Call action or a
 * predicate whose false result returns the stored failure.
 */
using System;
using System.Threading.Tasks;
using IxdaVel.Driver;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Generics;

namespace IxdaVel.ProtocolFramework;

public class ProtocolNullAction : ProtocolAction, IComputationProtocol
{
    private readonly Exception failure;

    private bool doCall = true;

    private readonly Predicate check;
    private readonly IProtocolAction protocolAction;
    public Failable LastResult { get; protected set; } = true;

    private readonly Func<Failable> resultOutput;

    /// <summary>
    /// Default instance does nothing and succeeds, since Call is empty.
    /// </summary>
    public ProtocolNullAction()
    {

    }
    public ProtocolNullAction(Action call)
    {
        Call = call;
    }

    /// <summary>
    /// Always fails with the given exception, because the check returns false.
    /// </summary>
    public ProtocolNullAction(Exception failure):this(()=>false, failure)
    {
    }

    public ProtocolNullAction(Func<Failable> resultOutput)
    {
        this.resultOutput = resultOutput;
    }

    public ProtocolNullAction(IProtocolAction protocolAction)
    {
        this.protocolAction = protocolAction;
    }

    public ProtocolNullAction(Predicate failureOnFalse, Exception failure)
    {
        doCall = false;
        check = failureOnFalse;
        this.failure = failure;
    }

    public Action Call { get; set; } = () => { };

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        if (protocolAction is { } pa)
        {
            LastResult = await pa.Execute(handle);
            return true;
        }
        if (resultOutput is not null)
        {
            return resultOutput();
        }

        if (doCall)
        {
            Call();
        }
        else if (!check())
        {
            return failure;
        }

        return true;
    }
}
