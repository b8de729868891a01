using System;
using System.Threading.Tasks;
using NorleRo;
using IxdaVel.Driver;
using NorleRo.Types;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Reactive;
using IxdaVel.Communication;
using NorleRo.Logging;
using NorleRo.Threading;

namespace IxdaVel.Communication;

/// <summary>
/// Wraps a parent dispatcher; a device not tracked as active is connected and checked before its
/// handle is returned.
/// </summary>
public class RFMagnetDispatcher : ICommDispatcher
{
	/* members & properties */
	private ICommDispatcher parentDispatcher;

	internal class DeviceAliasConnectedRecognizer
	{
		static DeviceAliasConnectedRecognizer instance { get; } = new DeviceAliasConnectedRecognizer();

		public static EqualityPredicate<HardwareIdentifier> Comparer {
			get => new EqualityPredicate<HardwareIdentifier>(instance.CheckIfSameDevice);
		}

		/// <summary>
		/// Unregistered devices, or seen entries with DeviceID 0, match by CommIdentifier; a
		/// DeviceID of 0 accepts any device on that comm, otherwise the DeviceIDs must also agree.
		/// Registered devices compare by ID.
		/// </summary>
		public bool CheckIfSameDevice(HardwareIdentifier seen, HardwareIdentifier requested) {

			// unregistered devices are supposed to be compared using CommIdentifier
			if (seen.IsUnregistered() || seen.DeviceID == 0)
			{
				bool sameComms = seen.CommIdentifier.Equals(requested.CommIdentifier);

				return seen.DeviceID != 0
					? sameComms && seen.DeviceID == requested.DeviceID		// different device id. Then comparison happens
					: sameComms;											// if DeviceID in the TEST window is set to 0 (BOTH Device IDs), then any Device on the comm will be accepted
			}

			return seen.ID == requested.ID;
		}
	}
	
	protected ParticipantCounter<HardwareIdentifier> connectedRFs
		= new ParticipantCounter<HardwareIdentifier>(DeviceAliasConnectedRecognizer.Comparer);

	public RFMagnetDispatcher(ICommDispatcher commHandler) {
		this.parentDispatcher = commHandler;
	}

	public Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier, ICancelToken cancellation) {
		return Task.Run(() => {
			// get com port from parent
			Failable<ICommHandle> handle = parentDispatcher.CreateCommHandle(deviceIdentifier, cancellation).Result;

			// A parent failure, including a queue timeout or cancellation, is passed through
			// unchanged.
			if (handle.Failed(out var ex)) return ex;

			return ConfigMagnetHandle(handle.Value, deviceIdentifier, cancellation);
		});
	}

	/* internal methods */

	// config Magnet (if applicable)
	private Failable<ICommHandle> ConfigMagnetHandle(ICommHandle baseHandle, HardwareIdentifier identifier, ICancelToken cancel) {

		bool isConnected = IsStillConnected(identifier);

		// check if device is already connected
		if (isConnected) {
			// An active device skips the connect step and only gains another participant.
			return CreateRFHandle(baseHandle, identifier);
		}
		else {
			// short circuit
			// force a communication regardless
			Failable<HardwareIdentifier> failableHandle = ConnectToDevice(baseHandle, identifier, cancel);

			// if it succeeded, check if it received the correct device
			var accepted = failableHandle.Success
				? IsExpectedDevice(failableHandle.Value, identifier)
				: false;

			// wrong device connected...
			if (accepted == false) {
				// The port is disposed and the identifier removed from the active list, so the
				// next request connects again.
				baseHandle.Dispose();
				connectedRFs.RemoveParticipant(identifier);
				// A failed connect reports its own exception; only a connect that reached the
				// wrong device gets the ArgumentException.
				return failableHandle
					.GetFalse(out Exception ex)
					? ex
					: new ArgumentException($"Wrong Device Connected. Expected {identifier}, received {failableHandle.Value}");
			}

			// connected
			return CreateRFHandle(baseHandle, failableHandle.Value);
		}
	}

	private bool IsExpectedDevice(HardwareIdentifier handleIdentifier, HardwareIdentifier deviceIdentifier) {

		// in case of ANY_DEVICE, only check whether it comm
		if (handleIdentifier.Equals(deviceIdentifier) || deviceIdentifier.IsAnyDevice())
			return true;

		// if the Id comes from ANY_DEVICE, check if the device ids are the same, 
		// OR if the Commidentifier is the same and device id is BOTH DEVICES (0)
		if ((int)handleIdentifier.DeviceType == 0xFF0001) {
			// DeviceID 0 in the request accepts any device ID; otherwise the IDs must match.
			return deviceIdentifier.DeviceID == 0 || handleIdentifier.DeviceID == deviceIdentifier.DeviceID;
		}

		return false;
	}

	private bool IsStillConnected(HardwareIdentifier identifier) {
		bool isConnected = connectedRFs.IsActive(identifier);

		return isConnected;
	}

	private ConnectedRFHandle CreateRFHandle(ICommHandle baseHandle, HardwareIdentifier identifier) {
		// device connected
		var connectedHandle = new ConnectedRFHandle(baseHandle, identifier);
		// Each handle adds a participant; the matching removal runs on its timeout.
		connectedRFs.AddParticipant(identifier);

		// once comm finished -> dispose
		// retain handle for now
		connectedHandle.CommFinished
			.WaitOne(baseHandle.Dispose);

		// Runs only when the last participant is removed, so Disconnected is notified once per
		// device, not per handle.
		Action onLastParticipant = () => DriverAPI.Notify(identifier, identifier.CommIdentifier, DeviceStatus.Disconnected);

		// once timeout signaled -> remove device from connected list
		connectedHandle.OnTimeout
			.WaitOne(() => connectedRFs.RemoveParticipant(identifier, onLastParticipant));

		return connectedHandle;
	}

	/// <summary>
	/// Virtual so the connect step can be replaced in a subclass.
	/// </summary>
	protected virtual Failable<HardwareIdentifier> ConnectToDevice(ICommHandle handle, HardwareIdentifier hardwareIdentifier, ICancelToken cancellation)
		=> FTDIConnect.ConnectToDevice(handle, hardwareIdentifier, cancellation);
}
