/*
 * Component dependency that supplies a DeviceDataTask through Data.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication.Data;

namespace DevUI.Dependencies
{
    public interface IDataDependency : IDependency
    {
        DeviceDataTask Data { get; }
    }
}
