/*
 * Exception for a device response byte that keeps the raw Code and a Name for it; the device-aware
 * constructor names the byte with ResponseCodes.Interpret, which picks the table by device type
 * and bootloader state.
 */
using IxdaVel.Exceptions;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace IxdaVel.Communication.ErrorHandling
{
    public class ResponseCodeException : DeviceCommunicationException, IHasName
    {
        public byte Code { get; protected set; }
        public string Name { get; protected set; }

        public ResponseCodeException(byte code, string name)
            :base($"Error Code {code} ({name}) ")
        {
            Code = code;
            Name = name;
        }

        public ResponseCodeException(byte responseCode, HardwareIdentifier device)
            :base("Error Code " + ResponseCodes.Interpret(responseCode, device))
        {
            Code = responseCode;
            Name = ResponseCodes.Interpret(responseCode, device);
        }
    }
}
