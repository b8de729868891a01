/*
 * Failure of a whole Protocol, carrying the protocol and the raw exception it received. When that
 * exception is a ProtocolExecuteException, its inner exception becomes this exception's
 * InnerException and message source, so callers see the root cause. FailurePath finds the failed
 * step in the protocol tree, joins the names along the path with arrows, and appends the root
 * cause message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxdaVel.ProtocolFramework;

using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace IxdaVel.ProtocolFramework;

public class ProtocolException: DriverException, IAggregateException, IOptional
{
    public Protocol Protocol { get; }
    private readonly Exception sourceException;
    public bool HasValue => InnerException != null;
    public Exception GetFailureException()
    {
        return (getFailureException(InnerException));
    }
    public string FailurePath()
    {
        // Without a step failure the search targets the protocol itself, and an empty path falls
        // back to its name. Example: path names Main, Init, Send Data with cause Timeout give
        // "Main -> Init -> Send Data-> Timeout".
        return ((sourceException is ProtocolExecuteException e ? FindPath(Protocol, e.FailureStep) : FindPath(Protocol, Protocol))
            is{ } trace && trace.Any()
            ? string.Join(" -> ", trace.Where(p=>p.HasName()).SelectNames())
            : Protocol.Name)
              + "-> " + GetFailureException().Message;
    }

    public ProtocolException(Protocol protocol, Exception exception) : base(protocol.Name+" : "+getFailureException(exception).Message,
                                                                             getFailureException(exception))
    {
        Protocol = protocol;
        sourceException = exception;
    }

    private static List<IProtocolAction> FindPath(Protocol protocol, IProtocolAction action)
    {
        return new CompositePathFinder<IProtocolAction>().FindPath(protocol, a => a.Equals(action), true);
    }

    private static Exception getFailureException(Exception inner)
    {
        switch (inner)
        {
            case ProtocolExecuteException pae:
                // An execute exception without an inner exception is kept as is.
                return pae.InnerException ?? pae;
            default:
                return inner ;
        }
    }
    
    Exception IAggregateException.InnerException => InnerException;
}
