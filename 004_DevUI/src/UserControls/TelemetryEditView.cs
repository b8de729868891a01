/*
 * Shows a device's telemetry, factory parameters and user parameters in three trees, and writes
 * edited factory or user parameters back to the device. The constructor wires everything. The
 * context combo chooses which tree is shown and which write list drives the Write button. One
 * search box filters all three trees. Read fetches telemetry through the dependency and passes it
 * to DisplayConfig. Write sends the selected list and then reads the telemetry again.
 * DisplayConfig forwards to _displayConfigHandler, which the constructor replaces, and records the
 * telemetry whose Owner later writes target.
 */
using DevUI.Bindings.TreeBindings;
using DevUI.Dependencies;
using DevUI.Formating;
using DevUI.Interfaces;
using DevUI.Logging;
using DevUI.UserControls.Parameters;
using DevUI.WinForms;
using DallaDex.Communication;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.UserControls
{
	public partial class TelemetryEditView: BaseView, InvocationService.DisplayInterfaces.IConfigDisplay, InvocationService.DisplayInterfaces.IDeviceDisplay<DallaDex.Configuration.ITelemetryConfig>, InvocationService.IDeviceDisplay, InvocationService.DisplayInterfaces.ITelemetryDisplay
	{
		const bool NO_CHECKBOXES = false;
		/// <summary>
		/// Stays empty until the first DisplayConfig; Write does nothing while it is empty.
		/// </summary>
		Optional <DeviceTelemetry> displayedTelemetry = new ();
		/// <summary>
		/// Defaults to empty; only GetContextDevice reads it.
		/// </summary>
		protected  virtual IOptional<NorleRo.Types.IDeviceIdentifier> DeviceContext { get ; }= IOptional.Empty<NorleRo.Types.IDeviceIdentifier>()  ;
		protected enum context
		{
            Factory,
            User,
            Telemetry,
            Presets
		}
		/// <summary>
		/// Virtual so derived views can change the combo entries; Presets is not offered here.
		/// </summary>
		protected virtual List<(context, String)> comboboxItems()
		{
			return [(context.Telemetry, "Device Telementry"),
					(context.Factory, "Factory Configuration"),
					(context.User, "User Configuration"),
					];
        }
		/// <summary>
		/// What the view needs: the device scope and the configuration read and write tasks.
		/// </summary>
		public interface dependency : DevUI.Dependencies.IScopeDependency, DevUI.Dependencies.IConfigDependency
		{
		}

		public TelemetryEditView(ITelemetryEditPanel panel, dependency handle) 
		{


			// selectedContext carries the chosen context; selectContext is the binding, disposed
			// with the view.
			var selectContext = panel.Context.Bind(out var selectedContext, comboboxItems().ToArray<(context, String)>());

            var factoryTree = new ParameterWriteTreeHandle(panel.Trees.Factory, NO_CHECKBOXES); 
			// The device time parameter is excluded from the user tree's writes.
			ParameterWriteTreeHandle userTree = new(panel.Trees.User, NO_CHECKBOXES)
			{ 
				IgnoredParameters = [LanmeDex.Parameters.ParameterTable.SYSTEM._05_Device_Time.ID] 
			};
			var telemetry = new TelemetryReadTreeHandle(panel.Trees.Telemetery);

			var filter = new ParameterFilterHelper(panel.Search, factoryTree, userTree, telemetry);
			// Flags the panel as filtered whenever the search text is non-empty.
			var search = panel.Search.Subscribe(input => panel.SetFiltered(input != ""));

			// Holds the write-list subscription for the current context; each context change swaps
			// it.
			UniqueDisposable trackedWriteList = new();
			var changeWriteTracking = selectedContext.Subscribe(context =>
			{
				switch (context)
				{
					case context.Factory: trackedWriteList.Value = trackWrite(panel.Write, context, factoryTree.WriteList); break;
					case context.User: trackedWriteList.Value = trackWrite(panel.Write, context, userTree.WriteList); break;
					default: trackedWriteList.Value = trackNone(panel.Write); break;
				}
			});
			var changeView = selectedContext.Subscribe(context =>
			{
				// Telemetry is read-only, so Write is hidden in that context.
				panel.Write.Write.IsVisible = ! (context == context.Telemetry);

				switch (context)
				{
					case context.Telemetry: panel.Display.Telemetry(); break;
					case context.Factory: panel.Display.Factory(); break;
					case context.User: panel.Display.User(); break;
					default: break;
				}

            });
            _displayConfigHandler = (DeviceTelemetry tel) => {
				displayedTelemetry.Value = tel;
                telemetry.DisplayConfig(tel);
				factoryTree.Display(tel.FactoryParameter);
				// Only factory parameters with UserWrite access are passed to the user tree as
				// writeable.
				var writeable = tel.FactoryParameter.Where(p => p.Access.UserWrite).AsSelection();
				userTree.Display(tel.UserParamter, writeable, Selection.Empty);
				panel.TelemetryInfo.Caption = this.configText(tel);
			};

			var cpyToTelemetry = Disposables.Collect(panel.ReadTelemetry.OnClick(() =>
			{
				// Without a device from the scope dependency, Read does nothing.
				if (handle.HasNoDevice(out var device)) return;

				var read = new Mission<DeviceTelemetry>(() => handle.ConfigRead.GetTelemetry(device));

				// Both buttons stay disabled while the read runs, which stops a write from
				// overlapping it.
				this.Call(read, device, "getTelemetry")
					.OnSuccess(this.DisplayConfig)
					.DisableButton(panel.Write.Write)
					.DisableButton(panel.ReadTelemetry);

			}));

			var cpyToDevice = panel.Write.Write.OnClick(() =>
			{
				// The target device is the owner of the displayed telemetry, not the current scope
				// device.
				if (!displayedTelemetry.HasValue) return;
				var device = displayedTelemetry.Value.Owner;

				// Factory writes reuse the tree's list as is; user writes are copied into a list
				// built as a user parameter list. Any other context sends an empty list.
				var cmd = selectedContext.Value switch
				{
					context.Factory => factoryTree.WriteList.Value!.WriteList,
					context.User => new ParameterList(isUserParameter: true) { ([.. userTree.WriteList.Value!.WriteList]) },
					_ => new ParameterList(false)
				};


				Mission write = new(() =>
				 handle.ConfigWrite.WriteConfiguration(device, cmd));

				this.Call(write, device, "writeParameter")
					.DisableButton(panel.Write.Write)
					.DisableButton(panel.ReadTelemetry)
					.OnSuccess(() =>
					{
						// Any non-Factory context clears the user tree's list.
						if (selectedContext.Value == context.Factory) factoryTree.ClearWriteList();
						else userTree.ClearWriteList();
						// Reading again makes the trees show the values the device now holds.
						Mission<DeviceTelemetry> read = new(() => handle.ConfigRead.GetTelemetry(device));
						this.Call(read, device, "getTelemetry").OnSuccess(DisplayConfig);
					});
			});


			panel.Write.Info.Caption = "";
			// Hidden until a context is selected; the changeView handler then decides visibility.
			panel.Write.Write.IsVisible = false;
			Disposables.Collect(selectContext, changeWriteTracking, trackedWriteList, changeView, cpyToDevice, cpyToTelemetry, filter, userTree, factoryTree).DisposeWith(this);
		}
		/// <summary>
		/// Prefers the owner of the displayed telemetry over DeviceContext, and returns false when
		/// neither is available.
		/// </summary>
		bool GetContextDevice(out NorleRo.Types.IDeviceIdentifier? device)
		{
			device = null;
			if (displayedTelemetry.HasValue) device = displayedTelemetry.Value.Owner;
			else if (DeviceContext.HasValue) device = this.DeviceContext.Value;

			return device is not null;
		}
		/// <summary>
		/// Returns a no-op disposable, so the tracked slot always holds a value.
		/// </summary>
		IDisposable trackNone(ITelemetryEditPanel.write write)
		{
			write.Info.Caption = "";
			return Disposables.DoNothing;
		}
		IDisposable trackWrite(ITelemetryEditPanel.write write, context context, ICanChange<ParameterWriteConfig> writeList)
		{
			write.Info.Caption = "";
			void show(ParameterWriteConfig parameters)
			{
				// For example, three pending edits in the User context enable Write and show "3
				// User Parameter".
				write.Write.IsEnabled = parameters.NotEmpty;
				write.Info.Caption = parameters.NotEmpty ? $"{parameters.WriteList.Count} {context} Parameter" : "";
			}
			return writeList.Subscribe(show);
		}
        public void DisplayConfig(DeviceTelemetry Telemetry) => _displayConfigHandler(Telemetry);
		/// <summary>
		/// Empty telemetry gives an empty caption through configText.
		/// </summary>
		public void ClearData() => DisplayConfig(DeviceTelemetry.Empty);
		protected virtual string configText(DeviceTelemetry Telemetry)
		{
			if (Telemetry.Equals(DeviceTelemetry.Empty)) return "";

			return $"Displaying Configuration of {Telemetry.Owner} [{Telemetry.FactoryParameter.Count} Factory/{Telemetry.UserParamter.Count} User], readout time: {Telemetry.TimeStamp.ToString("HH:mm:ss")}";
        }

        /// <summary>
        /// Ignores the device argument and shows the configuration's telemetry.
        /// </summary>
        public void Display(LanmeDex.DRANOVEXDevice device, DallaDex.Configuration.ITelemetryConfig Configuration) => this.DisplayConfig(Configuration.Telemetry);

		Action<DeviceTelemetry> _displayConfigHandler = (_) => { };

        public void Display(DeviceTelemetry telemetry) => this.DisplayConfig(telemetry);
    }
}
