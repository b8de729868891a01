/*
 * Builds a two-level choice of device scope: a device-type binding and, for the chosen type, a
 * binding of device-ID entries. Scopes come from the connected device list and the saved scope
 * file. They are merged, deduplicated by ID and grouped by DeviceType into a lookup that is
 * rebuilt whenever either source changes. Choosing a type refills the scope binding from that
 * lookup, and choosing a scope writes its value into SelectedScope. SetBindingsTo picks a given
 * scope from outside, waiting on updateLock while a rebuild runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DallaDex.FileIO;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.Bindings {

    public class RFDeviceScopeBindingController : DisposableObject {

        private BindingProviderSource<DRANOVEXDeviceType> typeSource;
        private BindingProviderSource<IDeviceIdentifier> scopeSource;

        public IBindingProvider<DRANOVEXDeviceType> DeviceTypeBinding => typeSource;

        public IBindingProvider<IDeviceIdentifier> DeviceScopeBinding => scopeSource;

        public ICanChange<IDeviceIdentifier> SelectedScope => _scope;

        /// <summary>
        /// Replaced by a new list on every rebuild; SetBindingsTo(string) searches it by
        /// FriendlyName.
        /// </summary>
        public List<IDeviceIdentifier> AvailableScopes = new List<IDeviceIdentifier>();

        /// <summary>
        /// Holds DeviceIdentifier.UNDEFINED until a scope entry is selected.
        /// </summary>
        private DynamicProperty<IDeviceIdentifier> _scope
            = new DynamicProperty<IDeviceIdentifier>(DeviceIdentifier.UNDEFINED);

        /// <summary>
        /// Starts set; it is reset for the length of each rebuild so that SetBindingsTo can wait
        /// until the rebuild finishes.
        /// </summary>
        private ManualResetEventSlim updateLock = new ManualResetEventSlim(true);

        /// <summary>
        /// Maps each device type to its scope entries, with that type's "Any ID" entry first in
        /// every list; updateBindings replaces the whole dictionary.
        /// </summary>
        private Dictionary<DRANOVEXDeviceType, List<IEntry<IDeviceIdentifier>>> lookup
            = new Dictionary<DRANOVEXDeviceType, List<IEntry<IDeviceIdentifier>>>();

        private RFDeviceScopeBindingController()
        {
            typeSource = new BindingProviderSource<DRANOVEXDeviceType>(default(DRANOVEXDeviceType));
            scopeSource = new BindingProviderSource<IDeviceIdentifier>(anyIDEntry(default(DRANOVEXDeviceType)));
        }

        public RFDeviceScopeBindingController(ICollectionFile<IDeviceIdentifier> scopes,
                                              IObservableList<DRANOVEXDevice> deviceList) : this()
        {
            void _update(IEnumerable<IDeviceIdentifier> available)
            {
                AvailableScopes = available.ToList();
                // lookup is passed as out, so the field is swapped for a freshly built dictionary
                // rather than edited.
                updateBindings(AvailableScopes, out List<IEntry<DRANOVEXDeviceType>> groupBindings, out lookup);
                typeSource.UpdateSource(groupBindings);
            }

            /////
            /// When the device type is updated, we update the available bindings in selectList from field.
            /////
            void _typeChanged(DRANOVEXDeviceType type)
            {
                scopeSource.UpdateSource(lookup[type]);
                var l = scopeSource.Binding.ToList();
                // Index 1 is the first real ID after the leading "Any ID" entry. For a list [Any
                // ID, 5, 7], ID 5 is chosen; if only "Any ID" exists, it is chosen.
                if (l.Count >= 2) scopeSource.Select(l[1]);
                else scopeSource.Select(l[0]);
            }

            /// Change the local binding when the device scope changes
            void _selChange(IEntry<IDeviceIdentifier> sel) => _scope.Value = sel.Value;

            void _fetchAndUpdate()
            {
                updateLock.Reset();
                var savedIDs = scopes.Value.Value.SelectValues();
                // Connected devices and saved scopes are merged, and an ID present in both appears
                // once.
                var deviceEnum = ((IEnumerable<IDeviceIdentifier>)deviceList).Concat(savedIDs).DistinctByID();
                _update(deviceEnum);
                updateLock.Set();
            }

            // Fills the bindings once before the change subscriptions below are made.
            _fetchAndUpdate();

            // A change in either source triggers a full rebuild through _fetchAndUpdate.
            var sourceChanges = Disposables.Collect(
                scopes.Value.OnChanged(_fetchAndUpdate, true),
                ((ICanChange<IReadOnlyList<DRANOVEXDevice>>)deviceList).Subscribe(devices => _fetchAndUpdate(), true));

            var typeSelect = typeSource.Selected.Select(p => p.Value).Subscribe(_typeChanged, true);
            var scopeSelect = scopeSource.Selected.Subscribe(_selChange, true);

            Disposables.Collect(sourceChanges, typeSelect, scopeSelect).DisposeWith(this);
        }

        /// <summary>
        /// The entry ID is the enum's integer value, and UNDEFINED is labelled "Any Device".
        /// </summary>
        private IEntry<DRANOVEXDeviceType> typeEntry(DRANOVEXDeviceType type)
            => new Entry<DRANOVEXDeviceType>((int)type, type == DRANOVEXDeviceType.UNDEFINED ? "Any Device" : type.ToString(), type);

        /// <summary>
        /// Stands for every device of the given type: device ID 0 with CommType.UNDEFINED.
        /// </summary>
        private IEntry<IDeviceIdentifier> anyIDEntry(DRANOVEXDeviceType type)
            => ((IDeviceIdentifier)new DeviceIdentifier(0, type, CommType.UNDEFINED)).AsEntry("Any ID");

        private void updateBindings(IEnumerable<IDeviceIdentifier> fileScopes,
                                    out List<IEntry<DRANOVEXDeviceType>> groupBindings,
                                    out Dictionary<DRANOVEXDeviceType, List<IEntry<IDeviceIdentifier>>> lookup)

        {
            var grouping = fileScopes.GroupBy(scope => scope.DeviceType);
            groupBindings = new List<IEntry<DRANOVEXDeviceType>>() { typeEntry(DRANOVEXDeviceType.UNDEFINED) };
            // For scopes of types A, A and B, this gives [Any Device, A, B]; a group keyed
            // UNDEFINED is left out because "Any Device" already covers it.
            groupBindings.AddRange(grouping.Where(gr => gr.Key != DRANOVEXDeviceType.UNDEFINED).Select(gr => typeEntry(gr.Key)));

            lookup = grouping
                         .Select(grp =>
                         {
                             var decBindings = new List<IEntry<IDeviceIdentifier>>() { this.anyIDEntry(grp.Key) };
                             // Each ID entry is labelled with its DeviceID.
                             decBindings.AddRange(grp.Select(id => id.AsEntry($"{id.DeviceID}")));
                             return (grp.Key, decBindings);
                         }).AsDictionary(p => p.Key, p => p.decBindings);

            // When an input scope has DeviceType ANY_DEVICE, grouping has already created that key
            // with its IDs.
            lookup.TryAdd(DRANOVEXDeviceType.UNDEFINED, new List<IEntry<IDeviceIdentifier>>() { anyIDEntry(DRANOVEXDeviceType.UNDEFINED) });

        }

        /// <summary>
        /// The type is selected before the scope entry when the type differs, because scopeSource
        /// holds entries for the current type only. A scope whose type or ID is absent from lookup
        /// changes nothing.
        /// </summary>
        private bool setBindingsTo(IDeviceIdentifier scope)
        {
            var currentScope = _scope.Value;
            // A scope that is already current needs no change.
            if (currentScope.IsEqual(scope))
                return true;

            if (lookup.TryGetValue(scope.DeviceType, out var scopes) &&
                scopes.ContainsID(scope, out var entr))
            {
                if (currentScope.DeviceType == scope.DeviceType)
                    scopeSource.Select(entr);
                else if (typeSource.Binding.TryGet(val => val.Value == scope.DeviceType, out var sType))
                {
                    typeSource.Select(sType);
                    scopeSource.Select(entr);
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Text with no matching scope leaves the bindings unchanged.
        /// </summary>
        internal void SetBindingsTo(string text)
        {
            if (AvailableScopes.TryGet(scope => scope.FriendlyName() == text, out var selected))
                SetBindingsTo(selected);
        }

        public void SetBindingsTo(IDeviceIdentifier scope)
        {
            Action set = () =>
            {
                updateLock.Wait();
                setBindingsTo(scope);
            };
            // With no rebuild running, the selection happens on the calling thread; otherwise it
            // moves to the thread pool, where Wait blocks until _fetchAndUpdate sets updateLock
            // again.
            if (updateLock.IsSet)
                set();
            else
                Task.Run(set);
        }




    }
}
