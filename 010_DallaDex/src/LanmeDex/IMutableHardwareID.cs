using NorleRo.Types;

namespace LanmeDex;

/// <summary>
/// A device whose hardware identifier can change while it stays registered; IsValid tells
/// whether a newly seen identifier still belongs to it.
/// </summary>
public interface IMutableHardwareID
{
	bool IsValid(HardwareIdentifier hardwareID);
}
