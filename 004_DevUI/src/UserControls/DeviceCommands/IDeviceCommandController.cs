/*
 * Holds command content and runs the command sequence, returning a promise of an entry that wraps
 * a Failable outcome.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.UserControls.DeviceCommands
{
    public interface IDeviceCommandController
    {
        public DeviceCommandControllerContent Content { get; }
        public IPromise<IEntry<Failable>> ExecuteSequence();
    }
}
