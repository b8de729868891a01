namespace LanmeDex.Serialization;

/// <summary>
/// Marks a data model that serializers create through its parameterless constructor.
/// </summary>
public interface IMustHaveDefaultConstructor
{
}
