/*
 * Returned when received data fails interpretation, such as a CRC mismatch or a value extraction
 * error.
 */
using System;

namespace IxdaVel.ProtocolFramework;

public class ResponseEvaluationException : Exception
{
    public ResponseEvaluationException(string message) : base(message)
    {
    }

    public ResponseEvaluationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
