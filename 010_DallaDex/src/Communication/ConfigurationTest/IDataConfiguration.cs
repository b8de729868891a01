namespace DallaDex.Communication.ConfigurationTest
{
    /// <summary>
    /// The data configuration a device configuration carries.
    /// </summary>
    public interface IDataConfiguration
    {
    }
}
