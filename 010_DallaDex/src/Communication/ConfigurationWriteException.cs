/*
 * Exception and result types for parameter writes. DeviceWriteException carries the failed
 * WriteResults of one write. A WriteResult ties a pass or fail outcome to one parameter and takes
 * its ID from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.Communication;

public class ConfigurationWriteException : Exception
{
    public ConfigurationWriteException()
    {
    }
}

public class DeviceWriteException : Exception
{
    public List<WriteResult> FailedResults { get; }

    /// <summary>
    /// The message is only the count, so three failed results give "3 failures".
    /// </summary>
    public DeviceWriteException(IEnumerable<WriteResult> failedResults) : base($"{failedResults.Count()} failures")
    {
        FailedResults = failedResults.ToList();
    }
}

public class WriteResult : ValidationResult, IHasID
{
    public int ID => Parameter.ID;
    public LanmeDex.Types.Parameter Parameter { get; }

    public WriteResult(LanmeDex.Types.Parameter value, string error) : base(false)
    {
        Message = error;
        Parameter = value;
    }

    public WriteResult(LanmeDex.Types.Parameter value) : base(true)
    {
        Parameter = value;
    }
}
