/*
 * Exception carrying a message and, optionally, an inner exception, both passed straight to
 * Exception.
 */
using System;

namespace LanmeDex.Keyfiles;

public class KeyfileValidationException : Exception
{
    public KeyfileValidationException(string message) : base(message)
    {
    }

    public KeyfileValidationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
