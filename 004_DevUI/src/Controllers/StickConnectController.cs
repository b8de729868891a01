/*
 * Base for controllers that connect through a control stick. It keeps one current stick, chosen
 * from an observable list of available sticks. On each list change the current stick is kept while
 * it is still listed. Otherwise the first listed stick is taken, or the current stick is set to
 * empty when none is listed. Connect passes the current stick and the requested scope to the comm
 * object. With no stick it returns a failure with an ArgumentException instead of throwing.
 */
using DevUI.Bindings;
using DevUI.Extensions;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using DallaDex.FileIO;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Generics;
namespace DevUI.Controllers
{
    public abstract class StickConnectController<TControlStick> : ConnectController where TControlStick : ControlDevice
    {
        private readonly IConnectComm comm;

        protected DynamicProperty<IOptional<TControlStick>> controlDevice = new(Optional<TControlStick>.Empty);

        public ICanChange<NorleRo.Generics.IOptional<TControlStick>> CurrentControlDevice => controlDevice;

        /// <summary>
        /// Reads the current value on each use, so Connect and the list handler always see the
        /// latest stick.
        /// </summary>
        IOptional<TControlStick> _maybeStick => CurrentControlDevice.Value;
        protected StickConnectController(IConnectComm comm, IObservableList<TControlStick> ControlSticks)
        {
            this.comm = comm;

            this.DiscoverControlSticks(ControlSticks).DisposeWith(this);
        }


        public async Task<Failable<IDeviceIdentifier>> Connect(IDeviceIdentifier scope)
        {
            if (_maybeStick.HasValue(out var stick))
            {
                // The comm object's result, success or failure, is returned as it stands.
                return await comm.Connect(stick, scope);
            }
            else
                return new ArgumentException("Connect Error. No Remote Stick detected.");
        }
        protected IDisposable DiscoverControlSticks(IObservableList<TControlStick> AvailableControlDevices) =>

            AvailableControlDevices.Subscribe((availableSticks) =>
            {
                // If the list is [A, B] and the current stick is B, B stays. After B is removed,
                // the list [A] makes A current. An empty list sets the current stick to empty.
                var currentStickAvailable = _maybeStick.HasValue(out var stick)
                                            && availableSticks.Contains(stick);
                

                if (!currentStickAvailable) 
                {
                    this.controlDevice.Value = availableSticks.Count() <= 0
                                            ? Optional<TControlStick>.Empty
                                            : Optional.Set(availableSticks.First());

                    
                }
            }, true);
    }


}
