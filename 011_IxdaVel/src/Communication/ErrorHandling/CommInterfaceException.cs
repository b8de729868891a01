/*
 * Exception carrying a CommErrorCode, whose numeric value is also exposed as ErrorCode; the
 * code-only constructor takes its message from toString, so an unlisted code gets an empty
 * message.
 */
using System;
using System.Diagnostics;
using System.Net.Http.Headers;
using IxdaVel.Types;
using NorleRo.Interfaces;

namespace IxdaVel.Communication.ErrorHandling
{
    [Serializable()]
    [DebuggerDisplay("{CommErrorCode}")]
    public class CommInterfaceException : DeviceDriverException
    {
        public CommErrorCode CommErrorCode { get; set; }
        
        public int ErrorCode { get => (int)CommErrorCode; }

        public CommInterfaceException(CommErrorCode code, string message)
            :base(message)
        {
            CommErrorCode = code;
        }

        public CommInterfaceException(CommErrorCode code)
            :this(code, code.toString())
        {
        }
    }
}
