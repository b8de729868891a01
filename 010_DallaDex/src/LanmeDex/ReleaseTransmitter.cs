/*
 * Models a transmitter that keeps a list of HandCollar devices on SubG. Mock builds a test
 * instance with Mock type and Noop comm, optionally adding one device up front; Add and Remove
 * work on the base list by device ID.
 */
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using LanmeDex.Data;
using DallaDex.Configuration.Devices;

namespace LanmeDex;

public class ReleaseTransmitter : TerminalDevice, IMutableHardwareID, IHasBootloader, IConfiguredDevice
{
	public static ReleaseTransmitter Mock(uint id)  
		=> new ReleaseTransmitter(
			new HardwareIdentifier(id, DRANOVEXDeviceType.Mock, CommType.Noop, new CommIdentifier()),
			new SoftwareIdentifier(id));

	public static ReleaseTransmitter Mock(uint id, uint dropOff) 
	{
		var rt = Mock(id);
		rt.Add(dropOff);
		return rt;
	}
	
	public void Add(uint id) => AddDevice(CreateDevice(id));
	public void Remove(uint id) 
	{
		// Removes only the first stored device with this DeviceID; a missing ID does nothing.
		var iden = StoredDevices.Where(d => d.DeviceID == id).FirstOrDefault();
		if (iden != null) RemoveDevice(iden);
	}

	public RFRemoteStick RemoteStick => StickAlias();
	
	/// <summary>
	/// Builds a new stick object on each access, reusing this DeviceID, comm identifier and
	/// software ID.
	/// </summary>
	private RFRemoteStick StickAlias() 
	{
		var device = new DeviceIdentifier(DeviceID, DRANOVEXDeviceType.RemoteEBox, CommType.RFStick);
		var hwID = device.AsHardwareDevice(HardwareID.CommIdentifier);
		return new RFRemoteStick(hwID, SoftwareID);
	}

	public Optional<ParameterList> Telemetry {get;} = new Optional<ParameterList>();

	public Optional<DeviceTime> SystemTime {get; } = new Optional<DeviceTime>();

	public ReleaseTransmitter(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID, softwareID) {}
	public override IDeviceIdentifier CreateDevice(uint dropOff) => new DeviceIdentifier(dropOff, DRANOVEXDeviceType.HandCollar, CommType.SubG);
	/// <summary>
	/// A serial number containing 'B' marks bootloader mode; IsInBootloader returns the same value.
	/// </summary>
	public bool IsBootloader => HardwareID.CommIdentifier.SerialNumber.Contains('B');
	public bool IsInBootloader => IsBootloader;
	public bool IsValid(HardwareIdentifier hardwareID) => hardwareID.CommIdentifier.SerialNumber.Equals(HardwareID.CommIdentifier.SerialNumber);
}
