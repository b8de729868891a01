/*
 * Keeps a terminal's list of stored device identifiers, newest first, because AddDevice inserts at
 * index 0.
 */
using NorleRo.Classes;
using NorleRo.Reactive;
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.Types;
using NorleRo.Linq;

namespace LanmeDex;

public class TerminalDevice : ControlDevice
{
	public IReadOnlyList<IDeviceIdentifier> StoredDevices => storedDevices;
	private List<IDeviceIdentifier> storedDevices = [];

	public TerminalDevice(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID, softwareID) {}
	public void UpdateDeviceList(CollarList collarList) => storedDevices = collarList;
	public void Replace(IDeviceIdentifier collar, DRANOVEXDevice registratedDevice) 
	{
		// Drops only the first entry with the collar's ID, then puts the registered device at the
		// front; if no entry matches, the device is still added.
		storedDevices.RemoveFirstWhere(stored => stored.ID == collar.ID);
		AddDevice(registratedDevice);
	}

	public void RemoveDevice(IDeviceIdentifier identifier) => storedDevices.RemoveID(identifier);
    public void AddDevice(IDeviceIdentifier identifier) => storedDevices.Insert(0, identifier);

	/// <summary>
	/// Default devices combine the HandCollar and ControlTerminal flags over RFRS;
	/// ReleaseTransmitter overrides this.
	/// </summary>
	public virtual IDeviceIdentifier CreateDevice(uint collarID) => new DeviceIdentifier(collarID, DRANOVEXDeviceType.HandCollar|DRANOVEXDeviceType.ControlTerminal, CommType.RFRS);
}

public static class TerminalDeviceExtensions
{
	/// <summary>
	/// Returns only the stored entries that are registered DRANOVEXDevice instances.
	/// </summary>
	public static IEnumerable<DRANOVEXDevice> RegistratedCollars(this TerminalDevice self) 
		=> self.StoredDevices.SelectType<DRANOVEXDevice>();
}
