/*
 * Named observable list of hardware-identifier devices, exposed through IDeviceList, IHasName and
 * ICleanUp.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceLists
{
    public class DeviceList<TDevice>
      : ObservableList<TDevice>
      , IDeviceList<TDevice>
      , IHasName
      , ICleanUp

      where TDevice : HardwareIdentifier
    {
        public string Name { get; set; } = "";



        public void AddDisposable(IDisposable disposable)
        {
        }

        public void Dispose()
        {
        }
    }
}
