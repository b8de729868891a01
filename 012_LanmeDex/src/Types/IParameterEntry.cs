namespace LanmeDex.Types;

/// <summary>
/// Marks an entry that stands for a device parameter (a Parameter or a ParameterDecorator).
/// </summary>
public interface IParameterEntry
{
}
