/*
 * View for a reception test on a device. CommPortStreamSelect binds the known COM ports to a combo
 * box and opens a report stream on the chosen port while Connect is checked. It publishes each
 * opened stream through streamOpened. The constructor shows every report from such a stream and
 * resets the display after 10 seconds without data or when the stream completes. The Start button
 * asks the device to enable the reception test and shows the frequency it returns. All
 * subscriptions are disposed with the view.
 */
using System.Reactive.Subjects;
using DevUI.Logging;
using DevUI.WinForms;
using DallaDex.Processing;
using IxdaVel.Driver;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using static DevUI.Dependencies.IDeviceScopeExtensions;

namespace DevUI.UserControls;

public partial class SensibilityTestView : BaseView
{
  /// <summary>
  /// What the view needs: the device scope and the reception test controller.
  /// </summary>
  public interface dependency : DevUI.Dependencies.IScopeDependency, DevUI.Dependencies.IReceptionDependency
  {
  }

  public SensibilityTestView(ISensibilityTestPanel panel, dependency handle)
  {
    var caption = new Action<string>(text => panel.Test.Info.Caption = text );

    var commPortSelection = CommPortStreamSelect(panel.CommPort, handle.ReceptionTest, out var streamOpened);
    panel.Test.Info.Caption = "";
    // Runs without being awaited. After a 50 ms wait it blanks the values, shows the no-data
    // notice and unchecks Connect.
    Action clearTestValues = async ()=>
        {
          await Timers.WaitAsync(50);
          panel.Test.TestItem.Caption = "";
          panel.Test.Value.Caption = "";
          panel.Test.Info.Caption = "[No incoming data detected]";
          panel.CommPort.Connect.IsChecked = false;
        };
    // Puts the view into its no-data state at construction.
    clearTestValues();


    var displayStream = streamOpened.Subscribe(stream =>
                           {
                             // Each report calls stillActive to push back the 10-second timeout;
                             // after 10 seconds with no report, clearTestValues runs.
                             Timers.ExtendableDelay(TimeSpan.FromSeconds(10), clearTestValues, out var stillActive);

                             var _display = stream.Subscribe(result =>
                                          {
                                            stillActive();
                                            // Example: a report with Value 10 and Precent 97.6
                                            // shows '0x0a' and 98%.
                                            panel.Test.TestItem.Caption = $"'0x{result.Value:x2}'";
                                            panel.Test.Value   .Caption = $"{result.Precent:n0}%";
                                            panel.Test.Info    .Caption = $"[Received {result.TotalByteCount} Bytes]";
                                          });
                             // When the port stream ends, the display subscription is dropped and
                             // the values are cleared.
                             stream.OnCompleted(()=>
                                                {
                                                  _display.Dispose();
                                                  clearTestValues();
                                                });
                           });

    var test = panel.Test;
    var startClick = test.Start.OnClick(() =>
                       {
                         // Does nothing if no device is in scope.
                         if (handle.HasNoDevice(out var device))
                           return;

                         caption("");
                         var mission = new Mission<double>(()=> handle.ReceptionTest.EnableReceptionTest(device));
                         // The Start button stays disabled while the call runs. On success the
                         // caption shows the frequency with three decimals, for example 868.3
                         // becomes "868.300".
                         GuiTracer.Call(this, mission, device, "enableReceptionTest")
                             .DisableButton(test.Start)
                             .OnSuccess(frequency => caption("Config UHF Frequency : " + frequency.ToString("n3") +" MHz"))
                             .OnFailure(()  => caption("Error starting Sensibility Test"));
                       });

    Disposables.Collect(commPortSelection, displayStream, startClick)
               .DisposeWith(this);
  }

  private IDisposable CommPortStreamSelect(ISensibilityTestPanel.ports panel, ReceptionTestController controller, out IObservable<IStream<ReceptionReport>> streamOpened)
  {
    // Holds the stream opened on the current port so that unchecking Connect or disposing the view
    // can close it.
    var currentStream        = new UniqueDisposable();
    var portBinding          = controller.CommPorts.BindCombobox(panel.Available, CommPort.EMPTY, out var selectionBus);
    // Connect is visible only while at least one port is listed.
    var portAvailability     = controller.CommPorts.Subscribe(list =>
                                                              panel.Connect.IsVisible = list.Any(), nameof(CommPortStreamSelect));
    // Publishes each successfully opened stream to the constructor's display subscription.
    var reportStream         = new Subject<IStream<ReceptionReport>>();

    streamOpened = reportStream;

    void connectPort(CommPort port)
    {
      var stream = controller.OpenCommPort(port);

      if (stream.Success)
      {
        reportStream.OnNext(stream.Value);
        currentStream.Value = stream.Value;
      }
      else
      {
        // A failed open shows the exception message on the Connect box for a short time and
        // disposes the held stream.
        flashConnectError(panel.Connect, stream.Exception.Message);
        currentStream.Dispose();
      }
    }

    // Choosing another port while Connect is checked opens that port at once.
    var portSelection = selectionBus.Subscribe(port => {
                                                         if (panel.Connect.IsChecked)
                                                           connectPort(port);
                                                       }, nameof(CommPortStreamSelect));
    var connectToggle = panel.Connect.CheckedChanged.Subscribe(doConnect =>
                                                {
                                                  // Unchecking closes the open stream. Checking opens
                                                  // the selected port, and does nothing if no port is
                                                  // selected yet.
                                                  if (!doConnect)
                                                  {
                                                    currentStream.Value.Dispose();
                                                  }
                                                  else if(selectionBus.HasValue)
                                                  {
                                                    connectPort(selectionBus.Value);
                                                  }
                                                });

    // One disposable covers the combo-box binding, both subscriptions, the toggle and the open
    // stream.
    return Disposables.Collect(portBinding, portAvailability, portSelection, connectToggle, currentStream);
  }
  
  /// <summary>
  /// Disables and unchecks the box, shows the error as its caption for 1.5 seconds, then enables it
  /// again and restores "Connect".
  /// </summary>
  private async void flashConnectError(WinForms.ICheckBox checkBox, string error)
  {
    checkBox.IsEnabled = false;
    checkBox.IsChecked = false;
    checkBox.Caption   = error;
    await Timers.WaitAsync(1500);
    checkBox.IsEnabled = true;
    checkBox.Caption   = "Connect";

  }
}
