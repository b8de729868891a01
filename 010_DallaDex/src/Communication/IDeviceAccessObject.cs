namespace DallaDex.Communication
{
    /// <summary>
    /// Builds device access functions that run later against a device access.
    /// </summary>
    public interface IDeviceAccessObject
    {
    }
}
