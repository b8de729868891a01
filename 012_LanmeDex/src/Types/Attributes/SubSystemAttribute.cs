/*
 * Class attribute tagging a type with a DeviceSubsystem value; several may be applied to one
 * class.
 */
namespace LanmeDex.Types.Attributes;

[System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple =true)]
public sealed class SubsystemAttribute : Attribute
{
    public DeviceSubsystem subsystem;

    public SubsystemAttribute(DeviceSubsystem subsystems)
    {
        subsystem = subsystems;
    }
    /// <summary>
    /// Two instances are equal when their subsystem values match.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not SubsystemAttribute other)
            return false;
        return subsystem == other.subsystem;
    }
    public override int GetHashCode()
        => base.GetHashCode();
}
