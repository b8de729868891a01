/*
 * Turns a ParameterReadAccess into a device access function that reads one parameter and returns
 * only its value.
 */
using System;
using DallaDex.Processing;

using LanmeDex;
using LanmeDex.Types;
using LanmeDex.Data;

using NorleRo.Classes;
using NorleRo.Generics;



namespace DallaDex.Communication
{

	
	public static class ParameterReadAccessExtension
	{
		/// <summary>
		/// Immediately resolves the value of a parameter
		/// </summary>
		public static DeviceAccessFunction<Parameter<ParameterValue>> Value(this ParameterReadAccess self, Parameter value)
		{
			// Built once when Value is called and reused each time the returned function runs.
			ParameterDeviceRequest list = new(false) { value };
			

			return async access =>
			{
				var lookup = await HardwareDeviceAccess.InvokeTraced(self.Read(list), access);
				// A failed read is returned as the function's exception and no lookup is tried.
				if (lookup.Failed) return lookup.Exception;
			
				// value must be a DeviceParameter, since its ID is the key into the returned
				// list's Lookup.
				return ((ParameterList<ParameterValue>)lookup.Value).Lookup[((LanmeDex.Types.DeviceParameter)value).ID];
			};
		}
	}

}
