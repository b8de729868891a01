/*
 * Drives a reception-test panel: a combobox picks a comm port, the Connect checkbox opens or
 * closes a report stream on it, and each opened stream's reports are shown as a hex test item and
 * a percentage. CommPortStreamSelect owns the port state and publishes every successfully opened
 * stream through its out observable, which the constructor subscribes to. The Start button asks
 * the controller to enable the test for the current scope and shows the configured frequency or an
 * error. The subscriptions are disposed together with the view.
 */
using System.Reactive.Subjects;
using DevUI.Formating;
using DevUI.WinForms;
using DallaDex.Processing;
using IxdaVel.Driver;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Threading;
using static DevUI.WinForms.ControlHelper;

namespace DevUI.UserControls;

public partial class ReceptionTestView : BaseView
{
	/// <summary>
	/// What the view needs: the device scope and the reception test controller.
	/// </summary>
	public interface dependency : DevUI.Dependencies.IScopeDependency, DevUI.Dependencies.IReceptionDependency
	{
	}

	public ReceptionTestView(IReceptionTestPanel panel, dependency handle)
	{
		IReceptionTestPanel.ports  commPort	= panel.CommPort;
		IDisposable                _commport = CommPortStreamSelect(panel.CommPort, handle.ReceptionTest, out var streamListener);
		
		panel.ReceptionTest.Info.Caption = "";
		// Waits briefly before blanking the captions; because it is async, calling it returns at
		// the first await without blocking the caller.
		Action clearTestValues = async () =>
		{
			await Task.Delay(50);
			panel.ReceptionTest.TestItem.Caption = "";
			panel.ReceptionTest.Value.Caption = "";
			panel.ReceptionTest.Info.Caption = "";
		};
		clearTestValues();

		IDisposable reportSubscription = streamListener.Subscribe(stream =>
		{
			// Each opened stream gets its own delayed call to clearTestValues, and every received
			// result calls stillActive from the display subscription.
			Timers.ExtendableDelay(TimeSpan.FromSeconds(10), clearTestValues, out Action stillActive);

			IDisposable _display = stream.Subscribe(result =>
			{
				stillActive();
				// Formats the byte as two lowercase hex digits and the percentage with no
				// decimals, e.g. Value 10 and Precent 87.6 give '0x0a' and 88%.
				panel.ReceptionTest.TestItem.Caption = "'0x" + result.Value.ToString("x2") + "'";
				panel.ReceptionTest.Value.Caption = result.Precent.ToString("n0") + "%";
			});

			stream.Disposing.Subscribe(() =>
			{
				_display.Dispose();
				clearTestValues();
			});
		});

		var test = panel.ReceptionTest;
		Action testSignal = () =>
		{
			// Without a defined scope the click does nothing.
			if (!handle.Scope.IsDefined) return;		

			Action<string> caption = text => test.Info.Caption = text;
			caption("");
			// The frequency is shown with three decimals, e.g. 868.3 becomes 868.300 MHz.
			handle.ReceptionTest.EnableReceptionTest(handle.Scope.Value)
						.DisableButton(test.Start)
						.OnSuccess(frequency => caption("Config UHF Frequency : " + frequency.ToString("n3") + " MHz"))
						.OnFailure(() => caption("Error starting Sensibility Test"));
		};

		Disposables.Collect(
			_commport,
			reportSubscription,

			test.Start.OnClick(testSignal)
			)
			.DisposeWith(this);
	}

	

	private IDisposable CommPortStreamSelect(IReceptionTestPanel.ports panel, ReceptionTestController controller, out IObservable<IStream<ReceptionReport>> streamOpened)
	{
		IBus<CommPort> selectionBus;
		// ID 0 paired with Disposables.DoNothing stands for no open stream, so the current stream
		// can be disposed before each reconnect without a null check.
		IDValue<IDisposable> currentStream = new IDValue<IDisposable>(0, Disposables.DoNothing);

		var comboboxBinding = controller.CommPorts.BindCombobox(panel.Available, out selectionBus);
		var connectButtonBind = controller.CommPorts.Subscribe(list => panel.Connect.IsVisible = list.Any(), true);

		Subject<IStream<ReceptionReport>> reportStream = new Subject<IStream<ReceptionReport>>();
		streamOpened = reportStream;

		Action<CommPort> connectPort = port =>
		{
			// Picking the port whose ID already owns the stream keeps the existing stream, but
			// only while that port is still open.
			if (currentStream.ID == port.ID && port.IsOpen) return;

			currentStream.Value.Dispose();
			Failable<IStream<ReceptionReport>> result = controller.OpenCommPort(port);
			if (result.Success)
			{
				reportStream.OnNext(result.Value);
				currentStream = new IDValue<IDisposable>(port.ID, result.Value);
			}
			else
			{
				flashConnectError(panel.Connect, result.Exception.Message);
				currentStream = new IDValue<IDisposable>(0, Disposables.DoNothing);
			}				
		};

		var portChangeBind = selectionBus.SignReadOnly((this, "User Selected Commport"))
			.Subscribe(port =>{	if(panel.Connect.IsChecked)	connectPort(port);	});

		var connectionBind = panel.Connect.CheckedChanged
			.Subscribe(doConnect =>
			{
				// Unchecking closes the current stream but keeps its ID; checking again still
				// reopens it, because the early return in connectPort also requires port.IsOpen.
				if (!doConnect)
				{
					currentStream.Value.Dispose();
				}
				else if (selectionBus.Channel.HasValue)
				{
					connectPort(selectionBus.Channel.Value);
				}
			});

		return Disposables.Collect(comboboxBinding, connectButtonBind, portChangeBind, connectionBind);
	}	

	/// <summary>
	/// Shows the error on the checkbox for 1.5 seconds while it is disabled and unchecked, then
	/// re-enables it with the Connect caption.
	/// </summary>
	private async void flashConnectError(ICheckBox checkBox, string error)
	{
		checkBox.IsEnabled = false;
		checkBox.IsChecked = false;
		checkBox.Caption = error;
		await Task.Delay(1500);
		checkBox.IsEnabled = true;
		checkBox.Caption = "Connect";
	}
}
