namespace LanmeDex.Qualifiers;

/// <summary>
/// This interface marks a device qualifier type (for runtime use)
/// </summary>
public interface IDeviceQualifier
{
    /// <summary>
    /// Decides from the software identifier whether a device matches this qualifier.
    /// </summary>
    bool IsQualified(SoftwareIdentifier software);
}
