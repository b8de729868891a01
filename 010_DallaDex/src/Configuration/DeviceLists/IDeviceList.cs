using NorleRo.Reactive;

namespace DallaDex.Configuration.DeviceLists;

/// <summary>
/// An observable list of devices, published as a whole on every change.
/// </summary>
public interface IDeviceList<TDevice> : IObservableList<TDevice>
{
}
