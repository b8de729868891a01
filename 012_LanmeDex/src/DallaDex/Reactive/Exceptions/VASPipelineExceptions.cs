/*
 * Defines a base pipeline exception and two subtypes that separate I/O failures from processing
 * failures, so callers can catch either a specific kind or the base. Each type has the usual
 * constructors plus one that prefixes a named object's name to the message.
 */
using NorleRo.Interfaces;

namespace DallaDex.Reactive.Exceptions;


public class PipelineException : Exception
{
    public PipelineException()
    { }

    public PipelineException(string message)
        : base(message)
    { }

    /// <summary>
    /// Chains to the message constructor as "Name :  message", with two spaces after the colon: an
    /// obs named Reader and message timeout give "Reader :  timeout".
    /// </summary>
    public PipelineException(IHasName obs, string message) 
        : this($"{obs.Name} :  {message}") 
    { }

    public PipelineException(string message, Exception innerException)
        : base(message, innerException)
    { }
}

public class PipeIOException : PipelineException
{
    public PipeIOException()
    { }

    public PipeIOException(string message)
        : base(message)
    { }

    public PipeIOException(IHasName obs, string message) : base(obs, message) { }

    public PipeIOException(string message, Exception innerException)
        : base(message, innerException)
    { }
}


public class PipeProcessingException : PipelineException
{
    public PipeProcessingException()
    { }

    public PipeProcessingException(string message)
        : base(message)
    { }

    public PipeProcessingException(IHasName obs, string message) : base(obs, message) { }
    public PipeProcessingException(string message, Exception innerException)
        : base(message, innerException)
    { }
}
