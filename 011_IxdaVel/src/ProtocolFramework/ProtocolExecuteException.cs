/*
 * Failure of one step inside a composite: it stores the step as FailureStep and builds the message
 * from its name. ProtocolException later uses the step to locate it in the tree and to unwrap the
 * root cause.
 */
using System;

using IxdaVel.ProtocolFramework;

using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Generics;

namespace IxdaVel.ProtocolFramework;

public class ProtocolExecuteException : DriverException, IAggregateException, IOptional
{
    public bool HasValue => InnerException != null;
    public IProtocolAction FailureStep { get; }

    private static string ErrorMessage(IProtocolAction step)
    {
        return "Error executing " + step.Name;
    }

    public ProtocolExecuteException(IProtocolAction step) : base(ErrorMessage(step))
    {
        FailureStep = step;
    }

    public ProtocolExecuteException(IProtocolAction step, Exception innerException) : base(
        ErrorMessage(step), innerException)
    {
        FailureStep = step;
    }

    Exception IAggregateException.InnerException => InnerException;
}
