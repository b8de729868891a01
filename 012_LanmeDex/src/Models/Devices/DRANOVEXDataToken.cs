namespace LanmeDex.Models.Devices;

/// <summary>
/// Token for one kind of data a device holds (see IDataDevice.AvailableData).
/// </summary>
public class DRANOVEXDataToken
{
}
