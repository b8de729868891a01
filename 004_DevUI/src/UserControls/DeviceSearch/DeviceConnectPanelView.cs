/*
 * Binds the panel's mode combo box to a CommType property, restores and saves that choice through
 * user settings, and keeps one connect view per transport. On each mode change it shows the
 * matching tab, cancels the outgoing view's connect, and subscribes to the new view's scope. Those
 * subscriptions update the "last device" caption and the shared dependency scope.
 */
using DevUI.Dependencies;
using DevUI.Formating;
using DevUI.WinForms;
using DallaDex.Configuration.DeviceLists;
using DallaDex.FileSystem;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;
using static DevUI.UserControls.DeviceSearch.connectView;

namespace DevUI.UserControls.DeviceSearch;

public class DeviceConnectPanelView : BaseView
{
	public DeviceConnectPanelView(IDeviceConnectPanel panel, dependency dependency)
	{
        panel.ModeSelect.Bind(out var selectedMode, (CommType.USB, "USB"), (CommType.BLE, "BLE"), (CommType.UHF, "RF"));
        // Loads a saved mode into selectedMode and writes later mode changes back to the settings.
        loadUserSettings(selectedMode);

        var panels = new Dictionary<CommType, connectView>()
		{
            { CommType.USB, new usb(panel.USB, dependency) },
            { CommType.UHF, new rf(panel.RF, dependency) },
            { CommType.BLE, new ble(panel.BLE, dependency) },
        };
        // Starts at CommType.UNDEFINED so the first mode selection never matches and always runs the
        // switch, even when it picks USB.
        var current = (CommType.UNDEFINED, panels[CommType.USB]);
		var currentEvents = new UniqueDisposable();
        Action<CommType> switchView = (comm) =>
		{
			if (comm == current.Item1) return;
            // On the first switch this cancels the USB view used as the placeholder in current.
            current.Item2.CancelConnect();

            var view = panels[comm];
            current = (comm, view);
            currentEvents.Value = Disposables.Collect(
				view.InternalScope.Subscribe(device =>
				{
					panel.LastDevice.Caption = $"[{comm}] {view.DeviceName(device)}";
				}),
                view.InternalScope.Subscribe(scope =>
                {
                    dependency.Scope.Set(view, scope);
                })
			);
            // Sets the view's scope again to its existing value, with this as the setter, so the
            // subscriptions just attached can see the current scope.
            view.InternalScope.Set(this, view.InternalScope.Value);
        };
        // Any mode other than BLE, UHF or USB shows the USB tab.
        selectedMode.Subscribe(comm =>
        {
            (comm switch
            {
                CommType.BLE => panel.Display.BLE,
                CommType.UHF => panel.Display.RF,
                CommType.USB => panel.Display.USB,
                _ => panel.Display.USB,
            })();
            switchView(comm);
        });
    }

	IDisposable loadUserSettings(IDynamicProperty<CommType> selectedMode)
	{ 
		var savedMode = AppFilesOld.UserSettings.GetProperty(this, "ConnectMode");

		// A missing or unparsable saved value leaves the mode as it was.
		if (savedMode.TryGetEnum<CommType>(out var value))
			selectedMode.Value = value;

		// Disposing the result stops the write-back and disposes the setting property.
		return Disposables.Collect(
			selectedMode.Subscribe(val => savedMode.Set(val)),
			savedMode
		);
	}

	public interface dependency : IDeviceSearchDependency, DevUI.Dependencies.IScopeDependency
	{
		IObservableList<DRANOVEXDevice> UsbDevices { get; }
		IBluetoothDeviceList BluetoothDevices { get; }
	}
}
