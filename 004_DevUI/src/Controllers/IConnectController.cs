/*
 * Contract for a disposable connection controller with a settable activation flag, a fixed
 * CommType and a changeable holder of the selected device identifier.
 */
using System;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.Controllers
{
    public interface IConnectController : IDisposable
    {
        public bool IsActivated { get; set; }
        public CommType CommType { get; }

        public ICanChange<IDeviceIdentifier> SelectedDevice { get; }
        
    }
}
