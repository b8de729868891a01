using System;
using IxdaVel.Driver;
using NorleRo.Classes;

namespace IxdaVel.Communication.ErrorHandling;

public static class ErrorResolvers
{
	public static Failable defaultSendHandler(ref ICommHandle handle, CommErrorCode code)
	{

		// if no response is received from the device... 
		// try to flush comm data
		Serilog.Log.Debug("Invoking default Send Handler");

		if (code == CommErrorCode.Timeout)
		{
			// A successful flush is followed by a probe; anything other than a Timeout code goes
			// straight to the generic error.
			if (DropIncomingData(handle))
			{
				// retry!
				DeviceState response = checkDeviceState(handle);

				switch(response)
				{
					case DeviceState.ResponseOk:
						return true;

					case DeviceState.noResponse:
						return new CommInterfaceException(CommErrorCode.DeviceOffline);                      
				}
			}
		}
		// Also reached for an InvalidResponse probe result and for a failed flush.
		return new Exception("Something odd happened");
	}

	private enum DeviceState
	{
		ResponseOk,
		noResponse,
		InvalidResponse
	}

	// validate device state
	private static DeviceState checkDeviceState(ICommHandle handle)
	{
		// after flushing device... 
		// check if the device is responsive after the retry
		handle.Send(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }).Wait();
		// A valid reply is 8 bytes, with the response code in the last byte.
		var response = handle.Receive(8).GetAwaiter().GetResult();

		if (!response)
			return DeviceState.noResponse;

		// An empty read counts as no response, the same as a failed read.
		if (response.Value.Length <= 0)
			return DeviceState.noResponse;

		if (response.Value.Length < 8)
			return DeviceState.InvalidResponse;

		var responseCode = (DeviceResponseCode)response.Value[7];

		// since there is no command FF, the only expected answer is UNKNOWN_COMMAND with device id 0xFF - success!
		if (responseCode == DeviceResponseCode.MSG_UNKNOWN_CMD)
			return DeviceState.ResponseOk;

		return DeviceState.InvalidResponse;
	}

	/// <summary>
	/// Continuously reads out rx buffer to empty it
	/// </summary>
	/// <returns></returns>
	internal static bool DropIncomingData(ICommHandle handle)
	{
		Serilog.Log.Debug("Trying to Flush incoming data.");
		int maxRetries = 65;
		int numRetry = 0;
		bool success;

		
		// Reads in 512-byte chunks; the condition keeps looping while a read fails.
		do {
			success = handle.Receive(512).GetAwaiter().GetResult();

		}
		while (!success || numRetry++ <= maxRetries);

		if (success)
			Serilog.Log.Debug("Success. No more data in queue.");

		return success;
	}
}
