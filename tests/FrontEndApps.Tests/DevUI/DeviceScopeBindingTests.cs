/*
 * Checks that RFDeviceScopeBindingController, fed one saved scope whose device type and comm type
 * are both UNDEFINED and an empty connected-device list, offers exactly one device type and
 * selects the saved ID 5. Scopes serves that single entry, named "saved", as its collection.
 */
using DallaDex.FileIO;
using DevUI.Bindings;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace FrontEndApps.Tests.DevUI;

public class DeviceScopeBindingTests
{
    // A saved scope of device type "any device" is listed under the one "Any Device" type, and its
    // ID is chosen there.
    [Fact]
    public void ASavedScopeOfAnyDeviceTypeIsListedUnderAnyDevice()
    {
        var saved = new DeviceIdentifier(5, DRANOVEXDeviceType.UNDEFINED, CommType.UNDEFINED);
        // With no connected devices, the saved scope is the only source the controller can list or
        // select from.
        var controller = new RFDeviceScopeBindingController(new Scopes(saved), new ObservableList<DRANOVEXDevice>());

        Assert.Single(controller.DeviceTypeBinding.Binding);
        Assert.Equal(5u, controller.SelectedScope.Value.DeviceID);
    }

    /// <summary>
    /// Contains and Remove always answer false and Add throws, so the one listed entry never
    /// changes while the controller reads it.
    /// </summary>
    class Scopes(IDeviceIdentifier scope) : ICollectionFile<IDeviceIdentifier>
    {
        public ICanChange<IReadOnlyList<IEntry<IDeviceIdentifier>>> Value { get; } =
            new Changeable<IReadOnlyList<IEntry<IDeviceIdentifier>>>([scope.AsEntry("saved")]);
        public bool Contains(string name) => false;
        public IEntry<IDeviceIdentifier> Add(string name, IDeviceIdentifier value) => throw new NotSupportedException();
        public bool Remove(IEntry entry) => false;
        public int UnusedID => 1;
    }
}
