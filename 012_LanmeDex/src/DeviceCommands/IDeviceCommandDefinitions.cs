namespace LanmeDex.DeviceCommands
{
    /// <summary>
    /// Marks a group of device command definitions whose public properties are factories or further
    /// groups (read by DeviceCommandDefinition.GetDefined).
    /// </summary>
    public interface IDeviceCommandDefinitions
    {
    }
}
