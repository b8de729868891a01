/*
 * Lets the user search a device over the serial port and record it as the current device scope,
 * with controls either for choosing a device type or for a fixed type. DeviceSearchView binds a
 * type combo box to the dependency's available types. A button click or the 's' key runs the
 * dependency's search, and the result goes back through SetScope. StaticDeviceSearchView searches
 * its fixed DeviceType, stores the result in a scope shared through its dependency, and redraws
 * the found-target label whenever that scope changes. SearchScopeValidation decides which
 * identifiers a search scope accepts and how the scope is shown. Subscriptions are collected and
 * disposed with their view.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
namespace DevUI.UserControls.DeviceSearch;

using System;
using System.Linq;
using System.Windows.Forms;
using DevUI.Dependencies;
using DevUI.Forms;
using DevUI.Interfaces;
using DevUI.Logging;
using DevUI.WinForms;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

/// <summary>
/// Implements both panel interfaces, so one set of controls fits either view.
/// </summary>
public record DeviceSearchPanel(ICheckBox OnlySpecific, ILabel FoundTarget, IButton DeviceSearch, IComboBox DeviceType)
    : IDeviceSearchPanel, IStaticDeviceSearchPanel;


public class DeviceSearchView : BaseView, IHasHotKeys
{
    public DeviceSearchView(IDeviceSearchPanel panel, Dependency handle)
    {
        // selectedDeviceType is the writable value behind the combo selection; the returned
        // binding is disposed with the view.
        var binding = panel.DeviceType.Bind(out var selectedDeviceType, handle.Available);
        Scope = new DeviceScope();

        setScope = id =>
        {
            // Identifiers whose type is not in Available are ignored, so this path never selects a
            // type the combo does not offer; with the default list only UNDEFINED passes.
            if (!handle.Available.Contains(station => id.DeviceType == station.Item1))
            {
                return;
            }

            // Only a concrete DRANOVEXDevice is kept as the found device; a bare identifier changes the
            // selected type but keeps the previous found device.
            if (id is DRANOVEXDevice device)
            {
                foundDevice = new Optional<DRANOVEXDevice>(device);
            }

            selectedDeviceType.Value = id.DeviceType;
        };

        panel.DeviceSearch.OnClick(() =>
        {
            // The scope's current device type is turned into a serial-port identifier, which is
            // passed as both arguments of the search.
            var device = DeviceIdentifier.Create(Scope.Value.DeviceType, CommType.SerialPort);
            var mission = handle.SearchDevice(device, device);
            // The button stays disabled while the search runs, and a successful result goes
            // through SetScope, so the Available check applies to it.
            _ = GuiTracer.Call(this, mission, device, "searchDevice")
                .DisableButton(panel.DeviceSearch)
                .OnSuccess(SetScope);
        });

        HotKeys = new HotKey(
                key => KeyPress.Is(key, 's'),
                panel.DeviceSearch.OnClickHandler.Invoke
            );

        Disposables.Collect(binding).DisposeWith(this);
    }


    /// <summary>
    /// Stays empty until SetScope receives a concrete device; Clear empties it again.
    /// </summary>
    private Optional<DRANOVEXDevice> foundDevice = new Optional<DRANOVEXDevice>();

    public HotKey HotKeys { get; }

    public DeviceScope Scope { get; }

    public void SetScope(IDeviceIdentifier identifier)
    {
        setScope(identifier);
    }

    /// <summary>
    ///     reset the view's device to the default value (None)
    /// </summary>
    public void Clear()
    {
        foundDevice = new Optional<DRANOVEXDevice>();
        deviceChanged.Notify();
    }

    private readonly Action<IDeviceIdentifier> setScope = scope => { };
    private Signal deviceChanged = new Signal();
    private readonly Action pushScope = () => { };


    private IDisposable initScopeValidation(
        ICanChange<DRANOVEXDeviceType> type,
        ICanChange<bool> IsSpecific,
        out DeviceScope scopeValidation
    )
    {
        scopeValidation = new DeviceScope();

        return Disposables.Collect(
            type.Subscribe(_ => pushScope()),
            IsSpecific.Subscribe(_ => pushScope()),
            deviceChanged.Changed.Subscribe(pushScope)
        );
    }


    public record Dependency : IDependency
    {
        /// <summary>
        /// By default only UNDEFINED, captioned "Any Device Type", is offered.
        /// </summary>
        public (DRANOVEXDeviceType, string)[] Available { get; init; } = new[]
        {
            (DRANOVEXDeviceType.UNDEFINED, "Any Device Type")
        };

        /// <summary>
        /// The default search yields a mission whose result is null.
        /// </summary>
        public Quest<IDeviceIdentifier, DRANOVEXDevice> SearchDevice { get; init; } =
            (_, _) => new Mission<DRANOVEXDevice>(() => null);
    }
}



public record StaticDeviceSearchPanel(ICheckBox OnlySpecific, ILabel FoundTarget, IButton DeviceSearch)
    : IStaticDeviceSearchPanel;

public partial class StaticDeviceSearchView : BaseView, IHasHotKeys
{
    /// <summary>
    /// What the view needs: the device scope to fill and the device search task.
    /// </summary>
    public interface dependency : DevUI.Dependencies.IScopeDependency, DevUI.Dependencies.IDeviceSearchDependency
    {
    }

    public StaticDeviceSearchView(IStaticDeviceSearchPanel panel, dependency handle)
    {
        // The argument is unused; the caption is always rebuilt from the shared scope.
        void updateDisplay(IDeviceIdentifier device)
        {
            var target = panel.FoundTarget;

            // Order of precedence: an identified device with its firmware, then a defined specific
            // scope, otherwise a prompt naming this view's DeviceType.
            if (handle.Scope.IdentifiedDevice.HasValue)
            {
                var identified = handle.Scope.IdentifiedDevice.Value;
                target.Caption = $"{identified} (FW: {identified.SoftwareIdentifier.FirmwareVersion})";
            }
            else if (handle.Scope.IsDefined && handle.Scope.Value.IsSpecificDevice())
            {
                target.Caption = $"{handle.Scope.Value}";
            }
            else
            {
                target.Caption = $"Search a {DeviceType}";
            }
        }


        var scopeChanges = handle.Scope.Subscribe(updateDisplay);
        var search = panel.DeviceSearch.OnClick(() =>
        {
            var target = DeviceIdentifier.Create(DeviceType, CommType.SerialPort);
            var mission = new Mission<DRANOVEXDevice>(() => handle.DeviceSearch.SearchDevice(target));
            _ = GuiTracer.Call(this, mission, target, "searchDevice")
                .DisableButton(panel.DeviceSearch)
                .OnSuccess(dev => handle.Scope.Set(this, dev));
        });

        HotKeys = new HotKey
        {
            Listen = key => KeyPress.Is(key, 'd'),
            Callback = _ => { panel.DeviceSearch.InvokeOnClickIfEnabled(); }
        };

        Disposables.Collect(scopeChanges, search).DisposeWith(this);
    }

    public DRANOVEXDeviceType DeviceType { get; init; }

    public HotKey HotKeys { get; }
}


public class SearchScopeValidation : ScopeValidation
{
    public SearchScopeValidation(bool specific, IDeviceIdentifier device)
    {
        IsSpecific = specific;
        Scope = device;

        // A bootloader identifier always fails. A specific scope needs a specific device; a
        // non-specific scope accepts any other identifier.
        Validator<IDeviceIdentifier> validation = id =>
        {
            var valid = IsSpecific && id.IsSpecificDevice() || !IsSpecific;
            if (id.IsInBootloader())
            {
                return false;
            }

            return valid;
        };

        SetValidation(validation);
    }


    public SearchScopeValidation(bool specific, DRANOVEXDeviceType Type) : this(specific,
        DeviceIdentifier.Create(Type, CommType.SerialPort))
    {
    }

    public bool IsSpecific { get; }


    public override IDeviceIdentifier Scope { get; }

    public override string ToString()
    {
        // Bootloader is checked first, so it wins over the non-specific text; only a specific
        // scope shows a concrete device's PCB, or otherwise a search prompt.
        if (Scope.IsInBootloader())
        {
            return $"[{formatID(Scope.DeviceID)}] {Scope} (Bootloader)";
        }

        if (!IsSpecific)
        {
            return $"Any {Scope} Device";
        }

        return Scope is DRANOVEXDevice device
            ? $"[{formatID(device.DeviceID)}] {device.SoftwareIdentifier.PCB}"
            : $"Search a {Scope}";
    }


    protected void SetValidation(Validator<IDeviceIdentifier> validation)
    {
        Validation = validation;
    }


    protected string formatID(uint number)
    {
        // The maximum uint (4294967295) is shown as "No ID", while 42 shows as "42".
        return number == uint.MaxValue
            ? "No ID"
            : $"{number}";
    }


    protected virtual string ToString(IDeviceIdentifier id)
    {
        return $"{id}";
    }
}
