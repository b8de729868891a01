using System;
using NorleRo.Types;


namespace DallaDex.Communication
{

	/// <summary>
	/// Thrown when no remote stick is available, with a default message.
	/// </summary>
	public class RemoteStickMissingException : CommException
	{
		public RemoteStickMissingException(string message = "No Remote Stick found") : base(message)
		{
		}

		/// <summary>
		/// Names the device that needed the stick.
		/// </summary>
		public RemoteStickMissingException(IDeviceIdentifier device) : base($"No Remote Stick found for {device}")
		{
		}
	}

	/// <summary>
	/// A generic exception that wrappes errors from Content Measurement Logic.
	/// Additionally if the contextual device information are known,
	/// it can be specified and provided to the higher level layers.
	/// </summary>
	public class ConnectCommException : DeviceCommException
	{
		
		public ConnectCommException(IDeviceIdentifier Device, string message) : base(Device, message)
		{
		}

		public ConnectCommException(IDeviceIdentifier Device, string message, Exception exception) : base(Device, message, exception)
		{
		}
	}

	/// <summary>
	/// A generic exception that wrappes errors from Content Measurement Logic.
	/// Additionally if the contextual device information are known,
	/// it can be specified and provided to the higher level layers.
	/// </summary>
	public class CommException : Exception
	{
		public CommException(string message) : base (message)
		{

		}
		public CommException(string message, Exception innerException) : base (message, innerException)
		{
		}
	}

	/// <summary>
	/// <inheritdoc cref="CommException"/>
	/// Additional knowledge about the contextual device is present here.
	/// </summary>
	public class DeviceCommException : CommException
	{
		/// <summary>
		/// The device the error belongs to, as given by the thrower.
		/// </summary>
		public IDeviceIdentifier Device { get; }

		
		public DeviceCommException(IDeviceIdentifier Device, string message) : base(message)
		{
			this.Device = Device;
		}

		public DeviceCommException(IDeviceIdentifier Device, string message, Exception innerException) : base(message, innerException)
		{
			this.Device = Device;
		}
	}
}
