/*
 * Drives the terminal panel for a release transmitter. A display-bus subscription picks out
 * transmitters shown in the terminal context and asks the handle to configure each one. When
 * configuration succeeds, the panel shows the parameter tree, the info text and a running device
 * clock. The Configurate and SetDeviceTime missions come in through _handle, whose defaults report
 * a failed mission through MissionLog. The constructor's tree, subscription and button handler are
 * collected together, while the clock subscription is kept in currentTimer and replaced on each
 * redisplay.
 */
using RTA.Handles;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.CleanUp;
namespace RTA.Behaviour
{
	using System;
	using DevUI.UserControls;
	using DevUI.WinForms;
	using DallaDex.Configuration.Devices;
	using LanmeDex;
	using NorleRo.Formating;
	using NorleRo.Interfaces;
	public class TerminalPanelView : BaseView
	{
		/// <summary>
		/// Holds the clock subscription for the device time now on screen; it is replaced only when
		/// a displayed transmitter has a system time.
		/// </summary>
		private IDisposable? currentTimer;
		public Selection IgnoredTelemetryParameter { get; set; }
		/// <summary>
		/// Shows the transmitter that the display bus opens in the terminal context: it is
		/// configured first, then its telemetry, info file and device time are shown. The time
		/// button writes the PC time and shows the transmitter again on success.
		/// </summary>
		public TerminalPanelView(ITerminalPanel panel, _handle handle)
		{
			// Last terminal transmitter seen on the bus, set before configuration finishes; the
			// info file view's getter and the time button both read it, so they act on the most
			// recently shown device.
			ReleaseTransmitter? current = null;
			// displayParameterList comes out of the tree's constructor and fills the tree from a
			// parameter list.
			var tree = new StylizedParameterTree(panel.ConfigTree, out var displayParameterList);
			new RTA.Panels.InfoFileView(panel.Info, () => current);

			void display(ReleaseTransmitter transmitter)
			{
				// Without telemetry, the tree, info text and clock keep showing their previous
				// contents.
				if (!transmitter.Telemetry.HasValue)
					return;
				displayParameterList(transmitter.Telemetry.Value);
				displayConfigInfo(panel.Info.InfoText, transmitter.Telemetry.Value, transmitter);
				// A missing system time leaves the earlier clock running on the label.
				if (transmitter.SystemTime.HasValue)
					setDeviceTime(transmitter.SystemTime.Value, panel.Time.Time);
			}

			var displayBus = handle.DisplayBus.Participate<DeviceDisplayContext>((this, "Terminal Panel"));
			var subscription = displayBus.Subscribe(context =>
			{
				// Other contexts and other device kinds are ignored and leave current unchanged.
				if (context.Context != DisplayContext.Terminal || context.Device is not ReleaseTransmitter transmitter)
					return;
				current = transmitter;
				panel.Title.Caption = $"Release Transmitter {transmitter.DeviceID}";
				// Display waits until configuration succeeds, so the shown values come from the
				// configured device.
				handle.Configurate(transmitter).OnSuccess(() => display(transmitter));
			});

			var setTime = panel.Time.Set.OnClick(() =>
			{
				// A click before any transmitter has been shown does nothing.
				if (current is ReleaseTransmitter transmitter)
					handle.SetDeviceTime(transmitter).OnSuccess(() => display(transmitter));
			});

			Disposables.Collect(tree, subscription, setTime);
		}

		private void setDeviceTime(DeviceTime time, ILabel timeLabel)
		{
			void displayDeviceTime(DateTime tick)
			{
				timeLabel.Caption = tick.ToString("dd.MM.yyyy, HH:mm:ss");
			}
			// The previous clock subscription must be disposed before it is replaced, or both
			// would keep writing to the label. The first call has no timer yet.
			this.currentTimer?.Dispose();
			this.currentTimer = time.AsClock(displayDeviceTime);
			// Sets the label straight from time.Current, without waiting for the clock to call
			// back.
			displayDeviceTime(time.Current);
		}
		private void displayConfigInfo(ITextField infoFile, ParameterList list, ReleaseTransmitter transmitter)
		{
			var q = new ParameterTreeQuery();
			Getter<string> getInfoFile = () =>
			{
				var fmt = new MultiLineText(
					$"Information file of Release Transmitter no. {transmitter.DeviceID}",
					"Date of Readout: \t " + DateTime.UtcNow.FriendlyDateAndTime(true),
					new('-', 30),
					""
				);

				var lens = list.Select(p => p.Name.Length).ToList();
				var max = lens.Max();
				// The Zip below pairs parameters with these names by position, so this sequence
				// must keep list's order and count.
				var padded = list.Select(p => p.Name).NormalizeLength().ToList();
				// Each parameter becomes its subsystem plus "name<TAB>value", grouped by subsystem
				// in order of first appearance. For example, parameter Voltage with value 12.1 in
				// subsystem Battery ends up as "\nBattery\n\tVoltage<TAB>12.1".
				var grouped = list.Zip(padded).Select(p => (p.Item1.Definition.Subsystem, $"{p.Item2}\t{p.Item1.Value.Text}")).GroupBy(p => p.Subsystem);
				var ls = grouped.Select(gr =>
				{
					var str = "\n" + $"{gr.Key}" + "\n";
					str += string.Join('\n', gr.Select(p => $"\t{p.Item2}"));
					return str;
				});
				// The header is followed by a blank line, and each subsystem block starts on its
				// own line.
				return (string)fmt + "\n\n" + string.Join("\n", ls);
			};
			// Clears the field before the new text is set, so the old info file is not kept.
			infoFile.Clear();
			// The readout date is the UTC time at this display, not the time of the device read.
			infoFile.Caption = getInfoFile();
		}
		public class _handle : HandleDecorator
		{
			/// <summary>
			/// Both missions must be supplied at init; otherwise they only record a failure.
			/// </summary>
			public TransmitterMission Configurate { get; init; } = _ => MissionLog.Failed(nameof(TerminalPanelView), nameof(Configurate));
			public TransmitterMission SetDeviceTime { get; init; } = _ => MissionLog.Failed(nameof(TerminalPanelView), nameof(SetDeviceTime));

			public _handle(IAppHandle other) : base(other)
			{
			}
		}
	}
}
