/*
 * Supplies a bus carrying the selected DRANOVEXDevice; unlike the other dependency interfaces here
 * it does not extend IDependency.
 */
using LanmeDex;
using NorleRo.Reactive;

namespace DevUI.Dependencies
{
    public interface IDeviceBusDependency
    {
        IBus<DRANOVEXDevice> SelectedDevice { get; }
    }
}
