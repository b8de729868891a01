/*
 * Exception types for device connection errors and message header errors. ResponseCodeException
 * builds its message from a response code. The code is turned into an int. If the response code
 * enum defines that value, the message is two hex digits followed by the enum name, and otherwise
 * it is an undefined-code text.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;

namespace IxdaVel.Communication.ErrorHandling;

public class DeviceConnectionException : DeviceDriverException
{
	/// <summary>
	/// These are the reasons a caller can read back through ErrorReason.
	/// </summary>
	public enum Code { Handshake, NoResponse }
	public Code ErrorReason { get; }

	public DeviceConnectionException(string message, Code code) : base(message) {
		ErrorReason = code;
	}
}

[Serializable]
[System.Diagnostics.DebuggerDisplay("Header Error: {_code}")]
internal class HeaderException : Exception
{
	public HeaderException(string message) : base(message) { }
	public HeaderException(string message, Exception innerException) : base(message, innerException) { }
	/// <summary>
	/// This constructor is used when the exception is deserialized.
	/// </summary>
	protected HeaderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}

internal class ResponseCodeException<TResponseCodes> : HeaderException where TResponseCodes: Enum
{
	public TResponseCodes ResponseCode { get; set; }

	private static int convert(TResponseCodes code)
	{
		return Convert.ToInt32(code);
	}

	/// <summary>
	/// For example, a defined code 10 gives "0A (name)", while an undefined 300 gives "Undefined
	/// Response Code 300".
	/// </summary>
	private static string evaluate(int code)
	{
		// validate if response code exists...
		return (NorleRo.EnumHelpers.Enums.GetValues(typeof(TResponseCodes)).Contains(code))
			? $"{code:X2} ({NorleRo.EnumHelpers.Enums.GetEmumValue<TResponseCodes>(code)})"
			: $"Undefined Response Code {code}";
	}


    public ResponseCodeException(TResponseCodes code) : base(evaluate(convert(code)))
    {}
	/// <summary>
	/// The byte overload skips convert and widens the byte straight to int.
	/// </summary>
	public ResponseCodeException(byte value) : base(evaluate(value))
	{
	}
}
