/*
 * Base controller holding a device, its data channel and an optional filter of permitted data
 * types. Setting AllowedDataTypes, or passing a filter to the three-argument constructor, stores
 * the filter and rebuilds DeviceDataBinding from the device. isAllowed treats an absent filter as
 * allowing every type. Dispose forwards to a composite that derived classes can add resources to.
 */
using System.Collections.Generic;
using System.Linq;
using DallaDex.Communication;
using IxdaVel.Types;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using LanmeDex;

namespace DevUI.UserControls.Data
{
    public class DataController : IDataController
    {
        protected IDataComm comm;
        private IEnumerable<VASDataType> onlyAllow;

        protected DisposableComposite _cleanUp = new DisposableComposite();
        public DRANOVEXDevice Device { get; }
        public List<IEntry<DRANOVEXDevice>> DeviceDataBinding { get; private set; }
        public IEnumerable<VASDataType> AllowedDataTypes
        {
            get => onlyAllow;
            // The setter keeps the raw value for the getter and also wraps it in the optional
            // filter before the binding is rebuilt.
            set
            {
                onlyAllow = value;
                setAllowedTypes(value);
            }
        }
        /// <summary>
        /// Empty means no filter at all. A filter set to an empty collection is different:
        /// isAllowed(ACC) is true with Empty but false with Set of an empty list.
        /// </summary>
        private IOptional<IEnumerable<VASDataType>> allowedTypes = Optional<IEnumerable<VASDataType>>.Empty;

        public DataController(DRANOVEXDevice device, IDataComm comm)
        {
            Device = device;
            this.comm = comm;
            DeviceDataBinding = dataBinding(device);
        }

        /// <summary>
        /// This chains to the two-argument constructor, so the binding is built once unfiltered and
        /// then rebuilt after the filter is stored.
        /// </summary>
        public DataController(DRANOVEXDevice device, IDataComm comm, IEnumerable<VASDataType> allowed):this(device,comm)
        {
            setAllowedTypes(allowed);
        }
        protected void setAllowedTypes(IEnumerable<VASDataType> allowed)
        {
            allowedTypes = Optional.Set(allowed);
            DeviceDataBinding = dataBinding(Device);
        }
        private List<IEntry<DRANOVEXDevice>> dataBinding(DRANOVEXDevice device)
        {
            return null;
        }

        private bool isAllowed(VASDataType type) => !allowedTypes.HasValue || allowedTypes.Value.Contains(type);

        public void Dispose() => _cleanUp.Dispose();
    }
}
